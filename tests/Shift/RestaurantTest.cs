// What the BurgerFarm scene holds for the shift's tests: the managers, the HUD and the player, the
// farm manager with its register screens, order timers, board, order zones, time clock, event
// system, lights, doors and windows, and the prefabs the scripts load from Resources.
using System.Linq;
using KinematicCharacterController;
using Michsky.UI.ModernUIPack;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.StandIn;
using UnityEngine.UI;

/// <summary>
/// Each test gets a fresh instance: the constructor passes the scene to GameTest, then refreshes
/// the save and the kept managers. Restaurant builds the BurgerFarm objects and fills the protected
/// fields, and Open and Customer assume it has run.
/// </summary>
public abstract class RestaurantTest : GameTest
{
    protected progressManager progress;
    protected NotificationManager popup;

    /// <summary>
    /// These stay null until Restaurant runs, so tests that only build their own objects must not
    /// touch them.
    /// </summary>
    protected burgerFarmManager farm;
    protected timeClockSystem clock;
    protected eventSystemScript events;
    protected Text register, driveThruScreen;
    protected orderTimerScript orderTimer;
    protected driveThruOrderTimerScript driveThruTimer;
    protected dailyInfractionBoardScript board;
    protected TextMeshProUGUI infractions, served, income, summary;
    protected orderZoneScript orderZone;
    protected orderFulfillmentScript fulfillment;
    protected lightSwitchScript lightSwitch, kitchenLights;
    protected doorScript backDoor;
    /// <summary>
    /// The malfunction test expects window to become null when it breaks, and despawn's position is
    /// where customers head when the evil farm closes.
    /// </summary>
    protected GameObject window, despawn;

    /// <summary>
    /// The base constructor runs first, then Managers, so every test starts with an English save
    /// and set health and energy.
    /// </summary>
    protected RestaurantTest(string scene = "BurgerFarm") : base(scene) => Managers(scene);

    // The boot's save and the managers kept across scenes, as the scene finds them.
    void Managers(string scene)
    {
        // English is saved before the managers are fetched and is also set on progress itself;
        // tests that need another language set progress.language afterwards.
        FileBasedPrefs.SetString("language", "English");
        progress = Managers();
        progress.language = "English";
        // Seven, matching the seven health and seven energy icons that Hud builds.
        progress.health = progress.energy = 7;
        popup = Popup();
    }

    // Starts the scene again from what is saved.
    protected void Reload(string scene = "BurgerFarm")
    {
        // The tests that save a value, reload and read it again expect FileBasedPrefs to survive
        // this reset; Managers then reassigns progress and popup from the new scene.
        Host.Reset(scene);
        Managers(scene);
    }

    /// <summary>
    /// One second of mono audio: 44100 samples at 44100 Hz, one channel, not streamed.
    /// </summary>
    protected static AudioClip Clip(string name) => AudioClip.Create(name, 44100, 1, 44100, false);

    /// <summary>
    /// y is always 0, so At("Order Window", 12f, 5f) stands at (12, 0, 5).
    /// </summary>
    protected static GameObject At(string name, float x, float z = 0f)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, 0f, z);
        return go;
    }

    protected static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    protected static AudioSource Sound(string name = "Sound") => Add<AudioSource>(name);

    /// <summary>
    /// GameObject.Find sees only active objects, so anything built with Off, or destroyed, reads as
    /// not shown until the code under test activates it.
    /// </summary>
    protected static bool Shows(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// Both look the object up by name on every read, so they see whatever the code under test last
    /// wrote.
    /// </summary>
    protected static TextMeshProUGUI Money => GameObject.Find("Money Text").GetComponent<TextMeshProUGUI>();

    protected static string Objective => GameObject.Find("Objective Text").GetComponent<TextMeshProUGUI>().text;

    // The player and the HUD that shows money, objective, clock icon and glitches.
    protected static playerHudScript Hud()
    {
        new GameObject("Main Character").AddComponent<KinematicCharacterMotor>();
        HudObjects();
        return Build("HUD", go =>
        {
            var hud = go.AddComponent<playerHudScript>();
            hud.healthIcons = Icons();
            hud.energyIcons = Icons();
            hud.clockIcon = new GameObject("Clock Icon");
            hud.backPackIcon = new GameObject("Backpack Icon");
            Set(hud, "mixer", new AudioMixer());
            // One Animator serves as both the health and the energy animator.
            var anim = go.AddComponent<Animator>();
            Set(hud, "healthAnim", anim);
            Set(hud, "energyAnim", anim);
            // Four separate AudioSources sit on the HUD object, one for each sound field.
            foreach (string f in new[] { "lowHealth", "lowEnergy", "moneyLost", "moneyGained" }) Set(hud, f, go.AddComponent<AudioSource>());
        }).GetComponent<playerHudScript>();
    }

    /// <summary>
    /// Seven icons, each an Image on its own object that also holds an Animator.
    /// </summary>
    static Image[] Icons() => Enumerable.Range(0, 7).Select(i => Add<Animator>("Icon " + i).gameObject.AddComponent<Image>()).ToArray();

    /// <summary>
    /// The object is inactive from the start, so Shows and GameObject.Find report it only after the
    /// code under test switches it on.
    /// </summary>
    protected static GameObject Off(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The Text lives on its own object named after the screen plus " Text" and starts with the
    /// bare header. Screen&lt;registerScreenScript&gt;("Register") therefore makes "Register Text"
    /// reading "Current Order:" and a "Register" object, and tests read the returned Text to see
    /// what the screen wrote.
    /// </summary>
    protected static Text Screen<T>(string name) where T : MonoBehaviour
    {
        var text = Add<Text>(name + " Text");
        text.text = "Current Order:";
        Build(name, go =>
        {
            var s = go.AddComponent<T>();
            Set(s, "order", text);
            Set(s, "source", go.AddComponent<AudioSource>());
        });
        return text;
    }

    /// <summary>
    /// Each timer gets a label named after it plus " Text" and its own error and tick sources; the
    /// order-upgrade test reads that label.
    /// </summary>
    static T Timer<T>(string name) where T : MonoBehaviour => Build(name, go =>
    {
        var t = go.AddComponent<T>();
        Set(t, "timerText", Label(name + " Text"));
        Set(t, "errorSound", Sound("Error"));
        Set(t, "tick", Sound("Tick"));
    }).GetComponent<T>();

    /// <summary>
    /// Animator and AudioSource are added before T, so both already exist on the object when T is
    /// added.
    /// </summary>
    protected static T With<T>(string name) where T : Component => Build(name, go =>
    {
        go.AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        go.AddComponent<T>();
    }).GetComponent<T>();

    // The BurgerFarm restaurant on the given day (endless mode when the save says so).
    protected void Restaurant(int day = 0)
    {
        // Set before anything is built; the shift tests expect the day to choose the shift length,
        // the menu, the ghost and the events.
        progress.currentDay = day;
        Hud();
        despawn = At("Despawn Customer", -40f);
        // These two are built with names only; the evil-farm test finds them by name to check the
        // ACM bool and the music.
        Add<Animator>("Asset Containment Shutters");
        Sound("Scary Music Sound Source");
        Add<applianceControlScript>("Appliances");
        Add<grillFireEvent>("Grill Fire");
        clock = With<timeClockSystem>("Time Clock");
        Set(clock, "timeClockBlocker", new GameObject("Time Clock Blocker"));
        events = Build("Event System", go =>
        {
            go.AddComponent<AudioSource>();
            var e = go.AddComponent<eventSystemScript>();
            Set(e, "timerText", Label("Event Timer"));
            Set(e, "timerTaskName", Label("Event Task"));
            Set(e, "eventAlarm", Sound("Event Alarm"));
            Set(e, "strike", Sound("Strike"));
            Set(e, "screenBG", Add<Image>("Event Screen"));
        }).GetComponent<eventSystemScript>();
        register = Screen<registerScreenScript>("Register Screen");
        driveThruScreen = Screen<driveThruRegisterScreenScript>("Drive Thru Register Screen");
        orderTimer = Timer<orderTimerScript>("Order Timer");
        driveThruTimer = Timer<driveThruOrderTimerScript>("Drive Thru Order Timer");
        infractions = Label("Infractions Text");
        served = Label("Customers Served Text");
        income = Label("Daily Income Text");
        summary = Label("Summary Text");
        board = Build("Infraction Board", go =>
        {
            var b = go.AddComponent<dailyInfractionBoardScript>();
            b.infractionIcons = new[] { Off("Strike 1"), Off("Strike 2"), Off("Strike 3") };
            Set(b, "infractionsText", infractions);
            Set(b, "customersServedText", served);
            Set(b, "dailyIncomeText", income);
            Set(b, "summaryText", summary);
        }).GetComponent<dailyInfractionBoardScript>();
        orderZone = Build("Order Zone", go =>
        {
            go.AddComponent<AudioSource>();
            Set(go.AddComponent<orderZoneScript>(), "register", Sound("Register"));
        }).GetComponent<orderZoneScript>();
        fulfillment = Build("Order Fulfillment", go =>
        {
            go.AddComponent<AudioSource>();
            var f = go.AddComponent<orderFulfillmentScript>();
            Set(f, "sounds", new[] { Clip("Correct"), Clip("Wrong") });
            Set(f, "particleSpawn", new GameObject("Particle Spawn"));
        }).GetComponent<orderFulfillmentScript>();
        Build("Delivery System", go =>
        {
            var d = go.AddComponent<burgerDeliverySystemScript>();
            Set(d, "carSpawnPosition", At("Car Spawn", 60f));
            Set(d, "deliveryBell", go.AddComponent<AudioSource>());
        });
        // The drive-thru starts with its off light shown and its on light hidden, with the clips
        // in the order Off, then On.
        var driveThru = With<driveThruControllerScript>("Drive Thru Controller");
        Set(driveThru, "lights", new[] { new GameObject("Drive Thru Off Light"), Off("Drive Thru On Light") });
        Set(driveThru, "sounds", new[] { Clip("Off"), Clip("On") });
        Set(driveThru, "driveThruLights", Off("Drive Thru Lights"));
        new GameObject("Handle").AddComponent<driveThruControllerHandleScript>().transform.SetParent(driveThru.transform);
        lightSwitch = With<lightSwitchScript>("Lobby Light Switch");
        kitchenLights = With<lightSwitchScript>("Kitchen Light Switch");
        // Both switches start lit: the blackout malfunction expects the lobby switch off, and the
        // evil farm expects the kitchen one off.
        lightSwitch.lightsEnabled = kitchenLights.lightsEnabled = true;
        backDoor = With<doorScript>("Back Door");
        window = Build("Window", go =>
        {
            go.AddComponent<MeshCollider>();
            go.AddComponent<MeshRenderer>();
            Set(go.AddComponent<glassBreakScript>(), "breakSounds", new[] { Clip("Glass Break") });
        });
        farm = Build("Burger Farm Manager", go =>
        {
            var f = go.AddComponent<burgerFarmManager>();
            Set(f, "basementWater", Add<Animator>("Basement Water").gameObject);
            Set(f, "shiftWall", new GameObject("Shift Wall"));
            // Only one spawn position goes into the field; the "(1)" objects exist by name alone.
            Set(f, "customerSpawnPositions", new[] { At("Customer Spawn", 30f) });
            At("Customer Spawn (1)", 35f);
            At("Shutoff Source (1)", 6f);
            // There are three waiting places; the full-queue test spawns exactly this many
            // customers, and the first customer walks toward Wait 1 at x 14.
            f.linePositions = new[] { At("Order Position", 10f), At("Order Window", 12f, 5f) };
            f.waitingPositions = new[] { At("Wait 1", 14f), At("Wait 2", 16f), At("Wait 3", 18f) };
            Set(f, "evilHappySpawnPoint", At("Evil Happy Spawn", 5f, 5f));
            Set(f, "evilFarmPP", Off("Evil Farm PP"));
            Set(f, "evilFarmParticles", Off("Evil Farm Particles"));
            Set(f, "evilObjects", Off("Evil Objects"));
            var ambience = Sound("Evil Ambience");
            ambience.enabled = false;
            Set(f, "evilAmbience", ambience);
            Set(f, "evilFarmLights", new[] { Off("Evil Light") });
            Set(f, "regularLights", new[] { new GameObject("Regular Light") });
            Set(f, "reflectionProbes", new[] { new GameObject("Reflection Probe") });
            Set(f, "kitchenLights", kitchenLights);
            Set(f, "alarm", Sound("Alarm"));
            // The order tests pair day 1 with day2orderableItems, day 3 with day3orderableItems
            // and day 4 with day4orderableItems, each on top of these sandwiches; day 0 orders
            // sandwiches only.
            f.sandwichorderableItems = new() { "Fantastic Fowl Sandwich", "Happys Deluxe", "Poppin Pork Sandwich" };
            f.day2orderableItems = new() { "Fries", "Salmon Nuggets" };
            f.day3orderableItems = new() { "Fries", "Salmon Nuggets", "Soft Drink" };
            f.day4orderableItems = new() { "Fantastic Fowl Sandwich", "Happys Deluxe", "Poppin Pork Sandwich", "Fries", "Salmon Nuggets", "Soft Drink" };
            // Endless items are allowed only when the EndlessMode save is 1.
            f.endlessModeItems = new() { "Hot Dog", "Cookie" };
            Set(f, "endOfShift", Sound("End Of Shift"));
            Set(f, "shutterSounds", new[] { Clip("Shutter Close"), Clip("Shutter Open") });
            Set(f, "shutterSoundSources", new[] { Sound("Shutter") });
            Set(f, "basementDrainSoundSources", new[] { Sound("Drain") });
            Set(f, "alarmSoundSources", new[] { Sound("Containment Alarm") });
            Set(f, "scarySongs", new[] { Clip("Scary Song") });
            // The closed sign is shown and the open sign hidden until the restaurant opens.
            Set(f, "signStatus", new[] { new GameObject("Closed Sign"), Off("Open Sign") });
            Set(f, "blockers", new[] { new GameObject("Tutorial Blocker") });
            Set(f, "lightSwitch", lightSwitch);
            Set(f, "windows", new[] { window });
            Set(f, "backDoor", backDoor);
            Set(f, "normalHappyMascot", new GameObject("Happy Mascot"));
            // These objects start inactive; endless mode is expected to show the blocker, the hot
            // dog machine, the hidden item and the extra stuff.
            Set(f, "endlessModeBlocker", Off("Endless Mode Blocker"));
            Set(f, "timerText", new GameObject("Shift Timer Text"));
            Set(f, "itemsToHide", new[] { Off("Endless Item") });
            Set(f, "hotdogMachine", Off("Hot Dog Machine"));
            Set(f, "addtlEndlessModeStuff", Off("Endless Mode Stuff"));
            // The material name is what the evil-farm test reads back from the Counter renderer.
            Set(f, "grossTexture", new Material(Shader.Find("Standard")) { name = "Gross" });
            Set(f, "meshToChange", new[] { Add<MeshRenderer>("Counter") });
        }).GetComponent<burgerFarmManager>();
        // One step runs before any test acts on the new objects.
        Host.Step();
    }

    // Clocks in and opens the restaurant, as the time clock and the open sign do.
    protected void Open()
    {
        // Clocking in must come first, because OpenRestaurant on its own only shows the clock-in
        // popup.
        clock.UseClock();
        farm.OpenRestaurant();
    }

    // A customer in the lobby, in the queue as the farm spawns it.
    protected burgerFarmCustomerScript Customer()
    {
        // The new customer is taken as the last entry of currentCustomers after one step.
        farm.GenerateCustomer();
        Host.Step();
        return farm.currentCustomers[farm.currentCustomers.Count - 1].GetComponent<burgerFarmCustomerScript>();
    }

    // A to-go bag from the bagging station with these items, dropped (no parent) as the player
    // throws it.
    protected static bagScript Bag(params string[] items)
    {
        // Items are added one by one in the order given, then one step passes before the bag is
        // returned.
        var bag = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Food/To Go Bag")).GetComponent<bagScript>();
        foreach (string item in items) bag.AddFood(item);
        Host.Step();
        return bag;
    }

    /// <summary>
    /// Returns the first Collider found on the object, or null if it has none.
    /// </summary>
    protected static Collider Collider(Component c) => c.GetComponent<Collider>();
}
