/*
 * Tests the malt station, whose parts the constructor builds for each test. The station holds the
 * blender animation, sound, drops and liquid; the blender takes ice cream and pours; the button
 * blends; the board seats one cup at platePosition; and the bell releases it. Blend loads ice
 * cream, presses the button and waits past the blend time, and Seat places a new cup. The order is
 * blend, seat, pour with blender.Interact, flavour with a pump, then ring the bell. The steps
 * tried out of that order are refused with messages.
 */
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The malt station blends ice cream, pours it into the seated cup, flavours it and
// releases the finished malt.
public class MaltTests : KitchenTest
{
    readonly maltStationScript station;
    readonly blenderScript blender;
    readonly blenderButtonScript blendButton;
    readonly maltAssemblyScript board;
    readonly maltStationBell bell;

    public MaltTests()
    {
        station = Build("Malt Station", go =>
        {
            var s = go.AddComponent<maltStationScript>();
            Set(s, "blenderAnim", go.AddComponent<Animator>());
            Set(s, "blendingSound", go.AddComponent<AudioSource>());
            var drops = go.AddComponent<ParticleSystem>();
            drops.playOnAwake = false;
            Set(s, "blenderDrops", drops);
            // blenderLiq starts inactive; it is expected to show once ice cream is loaded and hide
            // after pouring.
            s.blenderLiq = Off("Blender Liquid");
        }).GetComponent<maltStationScript>();
        blender = Build("Blender", go =>
        {
            go.AddComponent<BoxCollider>();
            var b = go.AddComponent<blenderScript>();
            Set(b, "iceCreamLoadSound", go.AddComponent<AudioSource>());
            Set(b, "iceCreamPourSound", go.AddComponent<AudioSource>());
        }).GetComponent<blenderScript>();
        blendButton = Build("Blender Button", go => Set(go.AddComponent<blenderButtonScript>(), "buttonSound", go.AddComponent<AudioSource>())).GetComponent<blenderButtonScript>();
        board = Build("Malt Assembly", go =>
        {
            go.AddComponent<BoxCollider>();
            Set(go.AddComponent<maltAssemblyScript>(), "platePosition", Spot("Malt Cup Position", new Vector3(0f, 1f, 3f)));
        }).GetComponent<maltAssemblyScript>();
        bell = Build("Malt Bell", go => { go.AddComponent<AudioSource>(); go.AddComponent<maltStationBell>(); }).GetComponent<maltStationBell>();
        Host.Step();
    }

    static maltCupScript Cup() => Build("Malt Cup(Clone)", go =>
    {
        go.tag = "Equippable";
        go.AddComponent<Rigidbody>();
        go.AddComponent<BoxCollider>();
        var cup = go.AddComponent<maltCupScript>();
        // The malt volume starts off and is expected to turn on when the blender pours.
        cup.volume = Off("Malt Volume", go);
        cup.iceCreamMesh = Build("Ice Cream Mesh", m => m.AddComponent<MeshRenderer>(), go.transform).GetComponent<MeshRenderer>();
        (cup.chocolate, cup.strawberry, cup.banana) = (Paint("Chocolate"), Paint("Strawberry"), Paint("Banana"));
    }).GetComponent<maltCupScript>();

    /// <summary>
    /// The flavor string is expected to name the malt and pick one of the three cup materials.
    /// </summary>
    static squeezeFlavorScript Pump(string flavor) => Build(flavor + " Pump", go =>
    {
        var pump = go.AddComponent<squeezeFlavorScript>();
        pump.flavor = flavor;
        Set(pump, "squeezeAnim", go.AddComponent<Animator>());
        Set(pump, "squeezeSounds", new[] { Clip("Squeeze") });
        Set(pump, "squeezeSource", go.AddComponent<AudioSource>());
    }).GetComponent<squeezeFlavorScript>();

    void Blend()
    {
        Touch(Item("Ice Cream(Clone)", "Equippable"), blender.gameObject);
        blendButton.Interact();
        // 8.1 s is past the blend time, which the first test places between 7.9 and 8.1 s.
        Host.Seconds(8.1f);
    }

    maltCupScript Seat()
    {
        var cup = Cup();
        Touch(cup.gameObject, board.gameObject);
        // After 0.4 s the cup is expected at platePosition (0, 1, 3), checked to three decimals.
        Host.Seconds(0.4f);
        return cup;
    }

    [Fact]
    public void BlendedIceCreamPouredIntoTheSeatedCupAndFlavouredIsReleasedAsAMalt()
    {
        var pump = Pump("Chocolate");
        Host.Step();
        var (ice, more) = (Item("Ice Cream(Clone)", "Equippable"), Item("Ice Cream", "Equippable"));
        Touch(ice, blender.gameObject);
        Touch(more, blender.gameObject);
        Host.Step();
        // The first ice cream is consumed and the liquid shows; the second one, named without
        // (Clone), is left.
        Assert.Equal((true, true, true), (ice == null, more != null, station.blenderLiq.activeSelf));
        blendButton.Interact();
        Host.Seconds(7.9f);
        Assert.False(station.hasBlendedContents);
        Host.Seconds(0.2f);
        blendButton.Interact();
        // At 7.9 s nothing is blended; at 8.1 s the contents are ready, and pressing the button
        // again does not restart blending.
        Assert.Equal((true, false), (station.hasBlendedContents, station.isBlending));

        var cup = Seat();
        Assert.Equal(0f, Vector3.Distance(new Vector3(0f, 1f, 3f), cup.transform.position), 3);
        // A seated cup loses its Equippable tag until the bell sets Finished Food Item.
        Assert.Equal("Untagged", cup.tag);
        blender.Interact();
        Assert.Equal((true, false), (cup.volume.activeSelf, station.blenderLiq.activeSelf));
        pump.Interact();
        Assert.Equal(("Chocolate Malt", "Chocolate"), (cup.name, cup.iceCreamMesh.sharedMaterial.name));
        bell.Interact();
        Assert.Equal(("Finished Food Item", false), (cup.tag, board.hasPlate));
        NoErrors();
    }

    [Fact]
    public void TheBlenderPoursOnlyBlendedIceCreamIntoASeatedEmptyCup()
    {
        // Pressing the button with nothing loaded still leaves nothing to pour.
        blendButton.Interact();
        Host.Seconds(8.1f);
        Says("English", "Malt Station", "You need to blend up ice cream first", blender.Interact);
        Says("Japanese", "ミルクステーション", "アイスクリームを攪拌（かくはん）してください", blender.Interact);
        Blend();
        Says("English", "Malt Station", "You need to place a cup before you empty the blender!", blender.Interact);
        Seat();
        blender.Interact();
        Blend();
        // Blending again while the seated cup already holds malt is refused at pouring, and the
        // blended contents stay in the station.
        Says("English", "Malt Station", "You already have a malt! Finish your current one first", blender.Interact);
        Assert.True(station.hasBlendedContents);
    }

    [Fact]
    public void TheBoardTakesOnlyOneMaltCupAndTheBellReleasesIt()
    {
        Says("English", "Malt Station", "Press this bell to release the malt from the board", bell.Interact);
        Says("Simplified Chinese", "奶昔站", "按这个铃铛可让奶昔从制作台流出", bell.Interact);
        // Finished items that are not malt cups are refused.
        Says("English", "Malt Station", "Only Malt cups go here", () => Touch(Item("Soft Drink(Clone)", "Finished Food Item"), board.gameObject));
        Says("Polish", "Stacja koktajlowa", "Tutaj pasują tylko kubki koktajlowe.", () => Touch(Item("Fries(Clone)", "Finished Food Item"), board.gameObject));
        var first = Seat();
        var second = Cup();
        Says("English", "Malt Station", "You already have a glass!", () => Touch(second.gameObject, board.gameObject));
        // The second cup keeps Equippable, and the first stays as currentPlate.
        Assert.Equal((first.gameObject, "Equippable"), (board.currentPlate, second.tag));
    }

    [Fact]
    public void AFlavourNeedsAFilledSeatedCupAndThePumpRestsASecond()
    {
        var pump = Pump("Chocolate");
        Host.Step();
        Says("English", "Malt Station", "You need a cup filled with malt mixture before adding flavors!", pump.Interact);
        Says("Korean", "밀크셰이크 조리대", "맛을 첨가하려면 우선 컵에 밀크셰이크 혼합물을 채워야 합니다!", pump.Interact);
        var cup = Seat();
        Says("English", "Malt Station", "You must have malt mixture in the cup before adding flavoring", pump.Interact);
        Blend();
        blender.Interact();
        pump.Interact();
        pump.Interact();
        Host.Seconds(1.1f);
        // The second squeeze, right after the first, is ignored; after 1.1 s a third fires, giving
        // two Pump triggers in all.
        pump.Interact();
        Assert.Equal(new[] { "Pump", "Pump" }, Get<Animator>(pump, "squeezeAnim").firedTriggers);
        Assert.Equal("Chocolate Malt", cup.name);
    }

    /// <summary>
    /// Cup sets only chocolate, strawberry and banana materials, so Mint leaves the name empty and
    /// the mesh on Unity's Default-Material.
    /// </summary>
    [Theory]
    [InlineData("Strawberry", "Strawberry Malt", "Strawberry")]
    [InlineData("Banana", "Banana Malt", "Banana")]
    [InlineData("Mint", "", "Default-Material")]
    public void EachFlavourNamesTheMaltAndColoursTheIceCream(string flavor, string name, string look)
    {
        var pump = Pump(flavor);
        var cup = Seat();
        Blend();
        blender.Interact();
        pump.Interact();
        Assert.Equal((name, look), (cup.name, cup.iceCreamMesh.sharedMaterial.name));
    }
}
