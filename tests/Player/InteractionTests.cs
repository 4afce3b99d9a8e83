// The hands (newPlayerInteraction on "Camera", and its older variants): pick up, throw,
// rotate, switch the held item, interact, the crosshair, and the saved items of the apartment.
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class InteractionTests : PlayerTest
{
    /// <summary>
    /// Picking up moves the box under the camera with tag "Inventory", layer 29 and a kinematic
    /// Rigidbody. Throwing reverses all three: tag "Equippable", layer 28, physics back on. The box
    /// also gets a positive z velocity.
    /// </summary>
    [Fact]
    public void AnItemAheadIsPickedUpAndThrownBack()
    {
        Player();
        GameObject box = Item("Box", Ahead());
        // As in the other pick-up tests, one host step runs between placing the item and the
        // pick-up.
        Host.Step();
        PickUp();
        Assert.Same(box, Hands.currentItem);
        Assert.Same(Cam.transform, box.transform.parent);
        Assert.Equal(("Inventory", 29, true), (box.tag, box.layer, box.GetComponent<Rigidbody>().isKinematic));

        Key(KeybindingActions.Throw);
        Assert.Null(Hands.currentItem);
        Assert.Null(box.transform.parent);
        Assert.Equal(("Equippable", 28, false), (box.tag, box.layer, box.GetComponent<Rigidbody>().isKinematic));
        Assert.True(box.GetComponent<Rigidbody>().velocity.z > 0f);
        Clean();
    }

    /// <summary>
    /// Picking up a food source hands over a new item named after the source's food prefab, not the
    /// source itself.
    /// </summary>
    [Fact]
    public void FoodSourcesAndTheHotTrayHandOverAFreshItem()
    {
        Player();
        GameObject source = Item("Burger Source", Ahead(), "FoodSource", typeof(foodSourceScript));
        source.GetComponent<foodSourceScript>().food = Resources.Load<GameObject>("Food/Happy Burger");
        Host.Step();
        PickUp();
        Assert.Equal("Happy Burger", Hands.currentItem.name);
        // GameObject.Find only returns active objects. Hiding the source first makes the lookup
        // find the thrown burger, which lands on layer 31 rather than the box's 28.
        source.SetActive(false);
        Key(KeybindingActions.Throw);
        Assert.Equal(31, GameObject.Find("Happy Burger").layer);
        // This uses Unity's overloaded null check, so it passes only if the source was not
        // destroyed by handing over food.
        Assert.True(source != null);

        var tray = new GameObject("Hot Tray").AddComponent<hotTrayScript>();
        tray.startFull = true;
        // The tray starts full with three fry piles and three nug piles. The test expects nugIndex
        // to read 4 after one pick-up.
        for (int i = 0; i < 3; i++) { tray.fryPiles.Add(Child(tray.transform, "Fries" + i)); tray.nugPiles.Add(Child(tray.transform, "Nugs" + i)); }
        GameObject nugs = Child(tray.transform, "Nug Collection", Ahead());
        nugs.tag = "Hot Tray";
        nugs.AddComponent<BoxCollider>();
        // The fry collection comes first and the nug collection second. Only the nug collection
        // has a collider, the "Hot Tray" tag and a place ahead, so the pick-up reaches it and
        // yields a nugget clone.
        Set(tray, "itemCollections", new[] { Child(tray.transform, "Fry Collection"), nugs });
        Host.Step();
        PickUp();
        Assert.Equal("Salmon Nuggets(Clone)", Hands.currentItem.name);
        Assert.Equal(4, tray.nugIndex);
        Clean();
    }

    /// <summary>
    /// Five forced equips leave four items, so the fifth is dropped silently. A normal pick-up past
    /// the cap shows the popup as (title, text, shown) instead.
    /// </summary>
    [Fact]
    public void TheHandsHoldFourItemsAndRefuseAFifthWithThePopup()
    {
        Player();
        Host.Step();
        for (int i = 0; i < 5; i++) Hands.ForceEquip(Item("Held" + i, Vector3.zero));
        Assert.Equal(4, Hands.inventory.Count);
        Item("Fifth", Ahead());
        Host.Seconds(0.5f);
        PickUp();
        Assert.Equal(("Inventory", "You have too many items!", true), Shown(Note));
        // The popup text follows the current language. Changing it between two pick-ups gives the
        // Spanish strings on the second.
        Progress.language = "Spanish";
        PickUp();
        Assert.Equal(("Inventario", "Tienes demasiados objetos.", true), Shown(Note));
        Assert.Equal(4, Hands.inventory.Count);
        Clean();
    }

    /// <summary>
    /// After three equips the last one, C at index 2, is shown and the others hidden. Wheel up from
    /// 2 wraps to 0, and wheel down from 0 wraps back to C.
    /// </summary>
    [Fact]
    public void TheWheelAndAlpha1ChangeTheHeldItemAndRotateTurnsIt()
    {
        Player();
        Host.Step();
        GameObject a = Item("A", Vector3.zero), b = Item("B", Vector3.zero), c = Item("C", Vector3.zero);
        foreach (GameObject g in new[] { a, b, c }) Hands.ForceEquip(g);
        Host.Seconds(0.5f);
        Assert.Equal((2, false, false, true), (Hands.itemIndex, a.activeSelf, b.activeSelf, c.activeSelf));

        Host.SetAxis("Mouse ScrollWheel", 0.1f);
        Host.Step();
        // The axis is reset right after each step so later frames don't keep scrolling.
        Host.SetAxis("Mouse ScrollWheel", 0f);
        Assert.Equal((0, true, false), (Hands.itemIndex, a.activeSelf, c.activeSelf));
        Host.Seconds(0.5f);
        Host.SetAxis("Mouse ScrollWheel", -0.1f);
        Host.Step();
        Host.SetAxis("Mouse ScrollWheel", 0f);
        Assert.Same(c, Hands.currentItem);
        Host.Seconds(0.5f);
        // Alpha1 selects index 0, so A is shown even though it is already the current item.
        Host.Press(KeyCode.Alpha1);
        Assert.Equal((0, true, false), (Hands.itemIndex, a.activeSelf, c.activeSelf));
        Host.Seconds(0.5f);

        // Rotate turns the held item 90 degrees about its local y axis, checked to two decimal
        // places.
        Key(KeybindingActions.Rotate);
        Assert.Equal(90f, a.transform.localEulerAngles.y, 2);
        Clean();
    }

    /// <summary>
    /// A shower two units ahead turns on the full crosshair and hides the hollow one. Interact then
    /// starts its private showerVFX.
    /// </summary>
    [Fact]
    public void InteractReachesWhatTheRayHitsAndTheCrosshairShowsWhatCanBeUsed()
    {
        Player();
        var shower = Item("Shower", Ahead(2f), "Untagged", typeof(showerScrip)).GetComponent<showerScrip>();
        Host.Step(2);
        Image full = GameObject.Find("Full Crosshair").GetComponent<Image>(), hollow = GameObject.Find("Hollow Crosshair").GetComponent<Image>();
        Assert.Equal((true, false), (full.enabled, hollow.enabled));
        Key(KeybindingActions.Interact);
        Assert.True(Get<ParticleSystem>(shower, "showerVFX").isPlaying);

        // With the shower hidden, a plain box ahead shows the hollow crosshair and clears
        // isOverAction. Only usable objects get the full one.
        shower.gameObject.SetActive(false);
        Item("Plain Box", Ahead());
        Host.Step();
        Assert.Equal((false, true, false), (full.enabled, hollow.enabled, Hands.isOverAction));
        Clean();
    }

    /// <summary>
    /// While held, the usable component is enabled and the item's BoxCollider is off. A throw flips
    /// both back.
    /// </summary>
    [Fact]
    public void AUsableItemIsToldWhenItIsEquippedAndThrown()
    {
        Player();
        GameObject radio = Item("Radio", Ahead(), "Equippable", typeof(jogDudeScript));
        var usable = radio.GetComponent<jogDudeScript>();
        Host.Step();
        PickUp();
        Assert.Equal((true, false), (usable.usable, radio.GetComponent<BoxCollider>().enabled));
        Key(KeybindingActions.Throw);
        Assert.Equal((false, true), (usable.usable, radio.GetComponent<BoxCollider>().enabled));
        Clean();
    }

    /// <summary>
    /// On a pad, the right bumper picks up, the D-pad right switches items and the right trigger
    /// throws.
    /// </summary>
    [Fact]
    public void ThePadPicksUpSwitchesAndThrows()
    {
        Player();
        var pad = new InControl.InputDevice("Pad");
        Host.SetDevice(pad);
        GameObject a = Item("A", Ahead());
        Host.Step();
        Tap(pad.RightBumper);
        Host.Seconds(0.5f);
        Assert.Same(a, Hands.currentItem);
        GameObject b = Item("B", Vector3.zero);
        Hands.ForceEquip(b);
        Host.Seconds(0.5f);
        // With B forced in after A, D-pad right moves from B and wraps to A, the first of two
        // items.
        Tap(pad.DPadRight);
        Assert.Same(a, Hands.currentItem);
        Host.Seconds(0.5f);
        // Throwing A un-parents it and restores "Equippable", and B becomes the held item.
        Tap(pad.RightTrigger);
        Assert.Equal((null, "Equippable"), (a.transform.parent, a.tag));
        Assert.Same(b, Hands.currentItem);
        Clean();
    }

    /// <summary>
    /// The oldest hands are built by hand. The test creates each named object they look up, fills
    /// their fields, and uses E to pick up, to throw and to interact.
    /// </summary>
    [Fact]
    public void TheOldestHandsPickUpInteractAndThrowWithE()
    {
        PlayerCanvas();
        var cam = new GameObject("Camera");
        cam.transform.position = new Vector3(0f, 1.6f, 0f);
        cam.AddComponent<AudioSource>();
        new GameObject("Left Hand Position");
        new GameObject("Left Hand Unequip Position");
        new GameObject("Employee Manual Anchor");
        Wire(new GameObject("Employee Manual").AddComponent<employeeManualScript>(), "firstButton").gameObject.AddComponent<AudioSource>();
        var hands = cam.AddComponent<playerInteractionScript>();
        Set(hands, "motor", new GameObject("Main Character").AddComponent<KinematicCharacterController.KinematicCharacterMotor>());
        // The mask has only bit 29 set, the layer a held box is put on in these tests.
        Set(hands, "layersToIgnore", (LayerMask)(1 << 29));
        Wire(hands, "currentItem", "hollowCrosshair", "fullCrosshair");
        GameObject box = Item("Box", Ahead());
        Host.Step();
        Host.Press(KeyCode.E);
        Host.Seconds(0.5f);
        // The first E picks up: hasItem is true, the box is on layer 29 and parented to the
        // camera.
        Assert.Equal((true, 29, cam.transform), (hands.hasItem, box.layer, box.transform.parent));

        // The second E throws, with no wait in between: the box is back on layer 28 with no
        // parent.
        Host.Press(KeyCode.E);
        Assert.Equal((false, 28, null), (hands.hasItem, box.layer, box.transform.parent));
        Assert.True(box.GetComponent<Rigidbody>().velocity.z > 0f);

        box.SetActive(false);
        var shower = Item("Shower", Ahead(), "Untagged", typeof(showerScrip)).GetComponent<showerScrip>();
        Host.Step();
        Host.Press(KeyCode.E);
        Assert.True(Get<ParticleSystem>(shower, "showerVFX").isPlaying);
        Clean();
    }
}

// The apartment keeps what the player throws there.
public class ApartmentHandsTests : PlayerTest
{
    /// <summary>
    /// The base setup runs with "Apartment", the only class here where thrown items are expected to
    /// be saved.
    /// </summary>
    public ApartmentHandsTests() : base("Apartment") { }

    /// <summary>
    /// The container and manager exist before Player(). A throw adds the box to savedItems and
    /// parents it to the container, and picking it up again removes it.
    /// </summary>
    [Fact]
    public void TheSavedItemsFollowWhatIsThrownAndPickedUp()
    {
        GameObject container = new GameObject("Saved Item Container");
        var saved = new GameObject("Savable Item Manager").AddComponent<newSavableItemManagerScript>();
        Player();
        GameObject box = Item("Box", Vector3.zero);
        Host.Step();
        Hands.ForceEquip(box);
        Host.Seconds(0.5f);
        Key(KeybindingActions.Throw);
        Assert.Equal(new[] { box }, saved.savedItems);
        Assert.Same(container.transform, box.transform.parent);

        box.transform.position = Ahead();
        PickUp();
        Assert.Same(box, Hands.currentItem);
        Assert.Empty(saved.savedItems);
        Clean();
    }

    /// <summary>
    /// Armed is equipped last, so it is the held item when thrown. Afterward the inventory and HUD
    /// count hold only the safe bomb and nothing is saved.
    /// </summary>
    [Fact]
    public void AnArmedBombThrownLeavesTheHandsUnsavedAndTheNextBombIsSaved()
    {
        new GameObject("Saved Item Container");
        var saved = new GameObject("Savable Item Manager").AddComponent<newSavableItemManagerScript>();
        Player();
        GameObject Bomb() => Object.Instantiate(Resources.Load<GameObject>("Crafted Items/Burger Bomb"));
        GameObject safe = Bomb(), armed = Bomb();
        Host.Step();
        Hands.ForceEquip(safe);
        Hands.ForceEquip(armed);
        Host.Seconds(0.5f);
        armed.GetComponent<burgerBombScript>().armed = true;
        Key(KeybindingActions.Throw);
        Assert.Equal(new[] { safe }, Hands.inventory);
        Assert.Equal(1, Hud.inventoryCount);
        Assert.Empty(saved.savedItems);

        // The next throw releases the safe bomb, and that one is recorded in savedItems.
        Host.Seconds(0.5f);
        Key(KeybindingActions.Throw);
        Assert.Equal(new[] { safe }, saved.savedItems);
        Clean();
    }

    /// <summary>
    /// With the modded hands, ES3AutoSave is removed from a held item and added back when it is
    /// thrown. A SaveFile.es3 then exists in SaveFolder.
    /// </summary>
    [Fact]
    public void TheModdedHandsPickUpInteractAndMarkAThrownItemForTheAutoSave()
    {
        Player(modded: true);
        GameObject box = Item("Box", Ahead());
        box.AddComponent<ES3AutoSave>();
        Host.Step();
        PickUp();
        Assert.Equal(("Inventory", null), (box.tag, box.GetComponent<ES3AutoSave>()));
        Key(KeybindingActions.Throw);
        Assert.Equal(("Equippable", 28), (box.tag, box.layer));
        Assert.NotNull(box.GetComponent<ES3AutoSave>());
        Assert.True(File.Exists(Path.Combine(SaveFolder, "SaveFile.es3")));

        // Interact still reaches a shower two units ahead after a throw.
        var shower = Item("Shower", Ahead(2f), "Untagged", typeof(showerScrip)).GetComponent<showerScrip>();
        Host.Step();
        Key(KeybindingActions.Interact);
        Assert.True(Get<ParticleSystem>(shower, "showerVFX").isPlaying);
        Clean();
    }
}
