/*
 * Spawns trays and plates from the Restaurant Items prefabs and builds the tray stack, plate
 * lever, dispenser and plating boards by hand. Each test then drives these objects with touches
 * and Interact calls. Checks cover where items end up, their parents, tags and colliders, how many
 * objects were spawned, and plate health. Count tallies scene objects by exact name, which is how
 * spawned trays and plates are counted.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Serving trays and their stack, the plate dispenser, the plating board and its bell,
// and plates that break.
public class TrayTests : KitchenTest
{
    static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name);

    static foodTrayScript Tray() => Object.Instantiate(Resources.Load<GameObject>("Restaurant Items/Food Tray")).GetComponent<foodTrayScript>();

    [Fact]
    public void FinishedFoodDroppedOnATrayFillsItsSlotsInTurnAndMakesUpTheOrder()
    {
        var tray = Tray();
        Host.Step();
        var food = new[] { Item("Soft Drink(Clone)", "Finished Food Item"), Item("Happys Deluxe", "Finished Food Item"), Item("Fries(Clone)", "Finished Food Item") };
        foreach (GameObject item in food) Touch(item, tray.gameObject);

        // Three items fill slots 0 to 2, leaving the index at 3. Each is parented to the tray with
        // its collider off.
        Assert.Equal(3, tray.foodPlacementIndex);
        Assert.All(food, f => Assert.Equal((tray.transform, false), (f.transform.parent, f.GetComponent<Collider>().enabled)));
        // Names appear without (Clone) and in alphabetical order, not the order they were dropped.
        Assert.Equal(new[] { "Fries", "Happys Deluxe", "Soft Drink" }, tray.currentOrder);
        // A tray holding food shows the Tray Card material in its second slot.
        Assert.Equal("Tray Card", tray.GetComponent<MeshRenderer>().sharedMaterials[1].name);
        NoErrors();
    }

    [Fact]
    public void ATrayTakesOnlyFinishedFoodAndNothingOnceItIsCarried()
    {
        var tray = Tray();
        Host.Step();
        // A topping is not finished food, and once canTakeFood is off even finished food is
        // ignored.
        Touch(Item("Lettuce(Clone)", "Sandwich Topping"), tray.gameObject);
        tray.canTakeFood = false;
        Touch(Item("Fries(Clone)", "Finished Food Item"), tray.gameObject);
        Assert.Empty(tray.currentOrder);
        Assert.False(tray.hasFood);
    }

    [Fact]
    public void TheTrayStackHandsOutTwelveTraysAtMost()
    {
        var counter = new GameObject("Tray Assembly").AddComponent<trayAssemblyScript>();
        var stack = Build("Tray Stack", go => Set(go.AddComponent<trayStackScript>(), "tas", counter)).GetComponent<trayStackScript>();
        stack.transform.position = new Vector3(3f, 1f, 0f);
        // Thirteen pulls give twelve trays; the last is refused once the counter's index reaches
        // 12.
        for (int i = 0; i < 13; i++) stack.Interact();
        Assert.Equal((12, 12), (Count("Food Tray(Clone)"), counter.index));
        var tray = GameObject.Find("Food Tray(Clone)").transform;
        // Each tray appears half a unit above the stack, turned 90 degrees about y, with the angle
        // compared to three decimal places.
        Assert.Equal(new Vector3(3f, 1.5f, 0f), tray.position);
        Assert.Equal(90f, tray.eulerAngles.y, 3);
    }

    [Fact]
    public void ThePlateLeverDispensesAPlateAtMostEveryThreeQuartersOfASecond()
    {
        var lever = new GameObject("Plate Lever", typeof(Animator)).AddComponent<plateLeverScript>();
        var dispenser = Build("Plate Dispenser", go =>
        {
            var d = go.AddComponent<plateDispenserScript>();
            Set(d, "plate", Resources.Load<GameObject>("Restaurant Items/Diner Plate"));
            Set(d, "dispensePosition", Spot("Dispense Position", new Vector3(0f, 2f, 1f)));
            Set(d, "dispenseSound", go.AddComponent<AudioSource>());
            Set(d, "leverSound", go.AddComponent<AudioSource>());
            Set(d, "dispenserLever", lever);
        }).GetComponent<plateDispenserScript>();
        Set(lever, "dispenser", dispenser);
        Host.Step();
        // The second pull comes at once and is ignored. After 0.8 seconds, past the 0.75-second
        // rest, a third pull dispenses, giving two plates and two Pull triggers.
        lever.Interact();
        lever.Interact();
        Host.Seconds(0.8f);
        lever.Interact();
        Assert.Equal(2, Count("Diner Plate(Clone)"));
        Assert.Equal(new Vector3(0f, 2f, 1f), GameObject.Find("Diner Plate(Clone)").transform.position);
        Assert.Equal(new[] { "Pull", "Pull" }, lever.anim.firedTriggers);
    }

    static plateAssemblyBoardScript PlateBoard(string name, Vector3 at) => Build(name, go =>
    {
        go.transform.position = at;
        go.AddComponent<BoxCollider>();
        // The plate spot is 0.1 above the board, so a board at height 1 holds its plate at 1.1.
        Set(go.AddComponent<plateAssemblyBoardScript>(), "platePosition", Spot(name + " Position", at + Vector3.up * 0.1f));
    }).GetComponent<plateAssemblyBoardScript>();

    static dinerPlateScript Plate(Vector3 at = default) => Object.Instantiate(Resources.Load<GameObject>("Restaurant Items/Diner Plate"), at, Quaternion.identity).GetComponent<dinerPlateScript>();

    [Fact]
    public void APlateOnTheBoardTakesFinishedFoodAndTheBellSendsItOut()
    {
        var board = PlateBoard("Plate Assembly Board", new Vector3(0f, 1f, 0f));
        PlateBoard("Plate Assembly Board (1)", new Vector3(10f, 1f, 0f));
        var bell = Build("Diner Bell", go =>
        {
            var b = go.AddComponent<dinerBellScript>();
            Set(b, "bell", go.AddComponent<AudioSource>());
            Set(b, "plate", board);
        }).GetComponent<dinerBellScript>();
        var plate = Plate();
        Host.Step();
        Touch(plate.gameObject, board.gameObject);
        Host.Seconds(0.5f);
        // On the board the plate takes food, is untagged and has no crosshair component.
        Assert.Equal((true, "Untagged", false), (plate.readyForFood, plate.tag, plate.GetComponent<standaloneICrosshairScript>() != null));
        Assert.Equal(0f, Vector3.Distance(new Vector3(0f, 1.1f, 0f), plate.transform.position), 1);

        var (pancakes, bacon) = (Item("Pancakes(Clone)", "Finished Food Item"), Item("Bacon(Clone)", "Finished Food Item"));
        Touch(pancakes, plate.gameObject);
        Host.Seconds(0.4f);
        Touch(bacon, plate.gameObject);
        Host.Seconds(0.4f);
        // Unlike the tray, the plate keeps (Clone) names in arrival order. Each item sits on the
        // plate, parented to it and untagged.
        Assert.Equal(new[] { "Pancakes(Clone)", "Bacon(Clone)" }, plate.foodItems);
        Assert.Equal(0f, Vector3.Distance(plate.transform.position, bacon.transform.position), 1);
        Assert.Equal((plate.transform, "Untagged"), (bacon.transform.parent, bacon.tag));

        bell.Interact();
        // The bell sends the plate out: it stops taking food, becomes Equippable again with its
        // crosshair, and the board is left without a plate, so another ring only asks for one.
        Assert.Equal((false, "Equippable", true, false), (plate.readyForFood, plate.tag, plate.GetComponent<standaloneICrosshairScript>() != null, board.hasPlate));
        Says("English", "Plating Station", "You need a plate first!", bell.Interact);
        Says("Spanish", "Emplatado", "Primero necesitas un plato.", bell.Interact);
        NoErrors();
    }

    [Fact]
    public void HardKnocksAwayFromTheBoardsBreakAPlateAndACustomerBreaksItAtOnce()
    {
        PlateBoard("Plate Assembly Board", new Vector3(0f, 1f, 0f));
        PlateBoard("Plate Assembly Board (1)", new Vector3(10f, 1f, 0f));
        // Loose is five units from both boards, nearBoard half a unit from the first, and served
        // well away from both.
        var (loose, nearBoard, served) = (Plate(new Vector3(5f, 1f, 0f)), Plate(new Vector3(0.5f, 1f, 0f)), Plate(new Vector3(5f, 1f, 5f)));
        var floor = new GameObject("Floor", typeof(BoxCollider));
        var customer = new GameObject("Customer", typeof(BoxCollider)) { tag = "Customer" };
        Host.Step();
        var hit = new Vector3(0f, 0f, 6f);
        for (int i = 0; i < 2; i++) Touch(loose.gameObject, floor, hit);
        Touch(nearBoard.gameObject, floor, hit);
        // Expected health after two equal hits is 30 − 2 × 36/3.5, about 9.43, so each hit costs
        // about 10.29 and the third breaks the plate. The plate beside a board takes no damage.
        Assert.Equal(30f - 2 * 36f / 3.5f, loose.plateHealth, 3);
        Assert.Equal(30f, nearBoard.plateHealth);
        // The shard is fetched now because its plate is gone after the third hit. It is then
        // expected active and unparented.
        var shard = loose.transform.Find("Plate Shard").gameObject;
        Touch(loose.gameObject, floor, hit);
        // One hit on a Customer breaks a plate, even at a lower speed than the floor hits.
        Touch(served.gameObject, customer, new Vector3(0f, 0f, 5f));
        Host.Step();
        Assert.True(loose == null && served == null && nearBoard != null);
        Assert.Equal((true, null), (shard.activeSelf, shard.transform.parent));
    }
}
