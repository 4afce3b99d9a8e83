/*
 * Assembles, piece by piece, the kitchen objects of the BurgerFarm scene for tests that derive
 * from it. The constructor gives every test a popup and the boot managers, on day one in English.
 * Most builders go through Build, so components are added and private fields filled while the
 * object is inactive, and the object wakes only at the end. Touch, Part and Enter deliver physics
 * messages by hand. Says switches the language, runs one action, checks the popup it produced,
 * then closes it so the next call starts from a closed popup.
 */
using System;
using Michsky.UI.ModernUIPack;
using UnityEngine;
using UnityEngine.StandIn;

// What the BurgerFarm scene holds around the kitchen, built as the scene joins it.
public abstract class KitchenTest : GameTest
{
    /// <summary>
    /// Created once per test; Says compares its shown title, description and open flag after each
    /// action.
    /// </summary>
    protected readonly NotificationManager popup;
    protected readonly progressManager progress;

    protected KitchenTest()
    {
        popup = Popup();
        progress = Managers();
        // Defaults that tests overwrite: Says sets the language per call, and OvenTests sets the
        // day before building the kitchen.
        progress.language = "English";
        progress.currentDay = 1;
    }

    // The restaurant's manager; it reads endless mode from the save as it wakes. Open means the
    // shift is running.
    protected static burgerFarmManager Farm(bool open = true) => Build("Burger Farm Manager", go =>
    {
        // These two are separate top-level objects, made before the manager component exists and
        // long before it wakes at the end of Build.
        new GameObject("Asset Containment Shutters").AddComponent<Animator>();
        new GameObject("Scary Music Sound Source").AddComponent<AudioSource>();
        var farm = go.AddComponent<burgerFarmManager>();
        farm.sandwichorderableItems = new() { "Happys Deluxe", "Fantastic Fowl Sandwich", "Poppin Pork Sandwich" };
        // Each listed field gets its own empty object, so none of these references is null when
        // the manager wakes.
        foreach (string field in new[] { "shiftWall", "basementWater", "timerText", "endlessModeBlocker", "hotdogMachine", "addtlEndlessModeStuff" })
            Set(farm, field, new GameObject(field));
        Set(farm, "scarySongs", new[] { Clip("Scary") });
        // Set inside the fill, so the manager already sees this value when it wakes.
        farm.isOpen = open;
    }).GetComponent<burgerFarmManager>();

    // The upgrade screen; what is bought is read from the save when it starts.
    protected static restaurantUpgradeSystem Upgrades() => Build("Upgrade System", go =>
        Set(go.AddComponent<restaurantUpgradeSystem>(), "upgradeText", Label("Upgrade Text"))).GetComponent<restaurantUpgradeSystem>();

    // The grill top: a cook zone.
    protected static grilltopScript Grill()
    {
        // The object initializer sets the tag before AddComponent runs, so the grill script
        // already carries the cook-zone tag.
        var grill = new GameObject("Grill Top", typeof(BoxCollider)) { tag = "CookZone_Burger" }.AddComponent<grilltopScript>();
        grill.patty = new();
        return grill;
    }

    protected static hotdog_WarmerScript Warmer() => new GameObject("Hotdog Warmer", typeof(BoxCollider)).AddComponent<hotdog_WarmerScript>();

    // The hot tray with its three pile sizes of fries and nuggets and the two collection points.
    protected static hotTrayScript HotTray() => Build("Hot Tray", go =>
    {
        var tray = go.AddComponent<hotTrayScript>();
        // Piles are ordered full, medium, small; the default Vector3 puts every pile at the
        // origin.
        tray.fryPiles = new() { Spot("Fries Full", default), Spot("Fries Medium", default), Spot("Fries Small", default) };
        tray.nugPiles = new() { Spot("Nugs Full", default), Spot("Nugs Medium", default), Spot("Nugs Small", default) };
        // Both collection points are built as children of the tray inside its fill, so they are in
        // place before the tray wakes.
        var fries = Build("Fry Collection", c => c.AddComponent<hotTrayCollectionScript>(), go.transform);
        var nugs = Build("Nug Collection", c => c.AddComponent<hotTrayCollectionScript>(), go.transform);
        // Index 0 is the fry collection and index 1 the nugget collection.
        Set(tray, "itemCollections", new[] { fries, nugs });
    }).GetComponent<hotTrayScript>();

    // The fryer basket, with the hot tray it empties into and its out-of-order sign.
    protected static fryerBasketScript Fryer()
    {
        // The hot tray and the sign are made before the basket, so both exist by the time the
        // basket wakes.
        HotTray();
        new GameObject("Out of Order Sign Fryer");
        return Build("Fryer Basket", go =>
        {
            go.AddComponent<Animator>();
            go.AddComponent<BoxCollider>();
            var fryer = go.AddComponent<fryerBasketScript>();
            // Index 0 is the fries model and index 1 the nuggets model; both start hidden.
            Set(fryer, "foodModel", new[] { Off("Basket Fries"), Off("Basket Nugs") });
            Set(fryer, "sounds", new[] { Clip("Fry"), Clip("Empty") });
        }).GetComponent<fryerBasketScript>();
    }

    // A soda or shake machine with one fill position; the filled cup is a prefab from Resources.
    protected static drinkMachineScript DrinkMachine(bool shake = false)
    {
        new GameObject("Out of Order Sign Drinks");
        return Build(shake ? "Shake Machine" : "Soda Machine", go =>
        {
            go.AddComponent<AudioSource>();
            go.AddComponent<BoxCollider>();
            var machine = go.AddComponent<drinkMachineScript>();
            machine.isShakeMachine = shake;
            // A single fill position at (2, 1, 0); the filled cup comes from whichever prefab the
            // next line loads.
            Set(machine, "fillPositions", new[] { Spot("Fill Position", new Vector3(2f, 1f, 0f)) });
            Set(machine, "cupToSpawn", Resources.Load<GameObject>(shake ? "Food/Shake" : "Food/Soft Drink"));
        }).GetComponent<drinkMachineScript>();
    }

    // The baked goods oven: its button, and the trigger inside the animated body that bakes.
    protected static (bakedGoodsButtonScript button, bakedGoodsOvenScript oven, GameObject[] lights) Oven()
    {
        new GameObject("Out of Order Sign Oven");
        // The animated body is the parent of the inside, so OvenTests can read the door's Open
        // flag through GetComponentInParent on the inside.
        var body = new GameObject("Baked Goods Oven", typeof(Animator));
        // lights[0] is the start light, built active, and lights[1] the baking light, built
        // inactive; the oven starts out showing ready and not baking.
        var lights = new[] { Spot("Start Light", default), Off("Baking Light") };
        var oven = Build("Oven Inside", go =>
        {
            var o = go.AddComponent<bakedGoodsOvenScript>();
            o.items = new();
            Set(o, "buttons", lights);
            // Each of the four sound fields gets its own AudioSource on the inside object.
            foreach (string field in new[] { "cooking", "openSound", "closeSound", "buzz" })
                Set(o, field, go.AddComponent<AudioSource>());
        }, body.transform).GetComponent<bakedGoodsOvenScript>();
        // The button is built after the oven, so its bgo field points at a finished oven.
        var button = Build("Oven Button", go => Set(go.AddComponent<bakedGoodsButtonScript>(), "bgo", oven)).GetComponent<bakedGoodsButtonScript>();
        return (button, oven, lights);
    }

    // A patty from the meat fridge (a rat has a skinned mesh on a child instead).
    protected static cook_BurgerScript Patty(cook_BurgerScript.MeatType meat = cook_BurgerScript.MeatType.beef, string name = "BurgerPatty(Clone)") => Build(name, go =>
    {
        go.tag = "Meat";
        go.AddComponent<Rigidbody>();
        go.AddComponent<BoxCollider>();
        go.AddComponent<AudioSource>();
        bool rat = meat == cook_BurgerScript.MeatType.rat;
        // A rat's renderer sits on a child while other meats carry one on the patty itself, so
        // Look finds a renderer either way.
        if (rat) Build("Rat Mesh", m => m.AddComponent<SkinnedMeshRenderer>(), go.transform);
        else go.AddComponent<MeshRenderer>();
        var patty = go.AddComponent<cook_BurgerScript>();
        patty.meatType = meat;
        patty.isRat = rat;
        // The order is raw, cooked, burnt, on fire.
        patty.sounds = new[] { Clip("Sizzle Raw"), Clip("Sizzle Cooked"), Clip("Sizzle Burnt"), Clip("Sizzle On Fire") };
        // Each particle field gets its own child object with a ParticleSystem.
        foreach (string field in new[] { "grease", "fire", "evilfire" })
            Set(patty, field, Build(field, p => p.AddComponent<ParticleSystem>(), go.transform).GetComponent<ParticleSystem>());
        Set(patty, "flies", Off("Flies"));
        Set(patty, "demonBurgerSound", go.AddComponent<AudioSource>());
        Set(patty, "hamSqueal", go.AddComponent<AudioSource>());
    }).GetComponent<cook_BurgerScript>();

    /// <summary>
    /// Reads the material name of the first renderer on the food or its children; a baked cookie
    /// reads "Mat_Food_Cookie".
    /// </summary>
    protected static string Look(Component food) => food.GetComponentInChildren<Renderer>().sharedMaterial.name;

    protected static Material Paint(string name) => new Material(Shader.Find("Standard")) { name = name };

    // A sausage for the warmer and the Happy-Dog mat.
    protected static hotdogScript Dog() => Build("Hotdog(Clone)", go =>
    {
        go.AddComponent<Rigidbody>();
        go.AddComponent<BoxCollider>();
        go.AddComponent<MeshRenderer>();
        var dog = go.AddComponent<hotdogScript>();
        Set(dog, "grease", Build("Grease", p => p.AddComponent<ParticleSystem>(), go.transform).GetComponent<ParticleSystem>());
        Set(dog, "frySound", go.AddComponent<AudioSource>());
        Set(dog, "cookedMat", Paint("Hotdog Cooked"));
        Set(dog, "burntMat", Paint("Hotdog Burnt"));
        (dog.ketchup, dog.mustard) = (Off("Ketchup", go), Off("Mustard", go));
    }).GetComponent<hotdogScript>();

    // An everyday item that heat and cold act on.
    protected static immersiveItemScript Immersive(string name, bool canBurn = false)
    {
        // Through Item, the object also gets a Rigidbody and a BoxCollider, and is tagged
        // Equippable.
        var item = Item(name, "Equippable", typeof(MeshRenderer), typeof(immersiveItemScript)).GetComponent<immersiveItemScript>();
        // Each item gets its own data asset, so canBurn on one item does not touch another.
        var data = ScriptableObject.CreateInstance<immersiveItem>();
        data.canBurn = canBurn;
        Set(item, "itemRef", data);
        return item;
    }

    /// <summary>
    /// Mono at 100 samples per second, so the length is seconds times 100: 1 second gives 100
    /// samples, and 0.015 seconds truncates to 1.
    /// </summary>
    protected static AudioClip Clip(string name, float seconds = 1f) => AudioClip.Create(name, (int)(seconds * 100), 1, 100, false);

    /// <summary>
    /// Inactive from the start; with a parent, SetParent keeps the world position.
    /// </summary>
    protected static GameObject Off(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        if (parent != null) go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>
    /// Active, unlike Off, and placed at the given world position.
    /// </summary>
    protected static GameObject Spot(string name, Vector3 position)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        return go;
    }

    // A loose item as the player drops it: a body and a box collider.
    protected static GameObject Item(string name, string tag = "Untagged", params Type[] components)
    {
        var go = new GameObject(name, components) { tag = tag };
        go.AddComponent<Rigidbody>();
        go.AddComponent<BoxCollider>();
        return go;
    }

    // The physics engine tells both sides of a contact.
    protected static void Touch(GameObject a, GameObject b, Vector3 velocity = default, string message = "OnCollisionEnter")
    {
        // Each side receives the other's collider and position; b gets the velocity negated, so
        // (0, -3, 0) for a arrives as (0, 3, 0) for b.
        Host.Collide(a, b.GetComponent<Collider>(), b.transform.position, velocity, message);
        Host.Collide(b, a.GetComponent<Collider>(), a.transform.position, -velocity, message);
    }

    /// <summary>
    /// The same two-sided delivery with zero velocity, sent as OnCollisionExit.
    /// </summary>
    protected static void Part(GameObject a, GameObject b) => Touch(a, b, default, "OnCollisionExit");

    /// <summary>
    /// Only the volume is told; the item receives no message.
    /// </summary>
    protected static void Enter(GameObject volume, GameObject item) => volume.SendMessage("OnTriggerEnter", item.GetComponent<Collider>());

    protected void Says(string language, string title, string description, Action act)
    {
        progress.language = language;
        act();
        // The popup must be open and show exactly this title and description.
        Xunit.Assert.Equal((title, description, true), Shown(popup));
        // Closing resets the popup, so a second Says checks only its own action.
        popup.CloseNotification();
    }
}
