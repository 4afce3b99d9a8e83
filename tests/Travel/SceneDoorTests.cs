/*
 * Checks the doors and triggers that change scene by building each one on a fresh GameObject after
 * Player() has built the rig, managers, HUD and popup. Each test then drives time through Host and
 * reads the active scene, Progress and FileBasedPrefs. Doors are always given one Host.Step()
 * before Interact, and progress values are changed only after that step. Timed checks are placed
 * in pairs just before and just after an expected moment, so the script's schedule has to match to
 * within about 0.2 s. Prefs that a door reads at start-up are written before Player().
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Doors and triggers that take the player to another scene.
public class SceneDoorTests : TravelTest
{
    /// <summary>
    /// Every test starts in "Apartment" unless it calls Host.Reset first.
    /// </summary>
    public SceneDoorTests() : base("Apartment") { }

    /// <summary>
    /// Gives a "Door" object a sceneChangeScript aimed at the given scene. Every caller follows it
    /// with a Host.Step() before using the door.
    /// </summary>
    sceneChangeScript Door(sceneChangeScript.Scenes to)
    {
        var door = With<sceneChangeScript>("Door");
        door.sceneToGoTo = to;
        return door;
    }

    [Fact]
    public void ADoorFadesPausesSavesAtThreeSecondsAndLoadsItsSceneAtFive()
    {
        Player();
        var item = new GameObject("Lamp");
        var container = new GameObject("Saved Item Container");
        // The lamp is the only listed savable item, and the container made just above is where the
        // lamp is expected to be moved once the door is used.
        With<newSavableItemManagerScript>("Savable Items").savedItems = new List<GameObject> { item };
        var door = Door(sceneChangeScript.Scenes.city);
        Host.Step();
        // These values are set only after the door's first frame, and the saves checked later must
        // hold exactly them: Currency 55 and jukebox 1.
        Progress.currency = 55;
        collectibleManager.instance.jukebox = 1;

        door.Interact();
        Host.Step();
        Assert.True(Exists("Fade Out Canvas(Clone)") && Exists("Loading Screen(Clone)"));
        Assert.True(playerFunctionHelper.instance.playerIsPaused);
        Assert.False(Pause.canPause);
        // Progress.lastScene already holds the scene being left right after Interact, well before
        // anything reaches FileBasedPrefs.
        Assert.Equal("Apartment", Progress.lastScene);
        Assert.Same(container.transform, item.transform.parent);

        // Timeline from Interact: at 1.2 s the volume is 0 and the HUD is invincible. At 2.9 s
        // "Currency" is still missing, so the -1 default comes back. At 3.1 s 55 and "Apartment"
        // are saved. At 4.9 s the scene is still Apartment, and at 5.1 s City is active.
        Host.Seconds(1.2f);
        Assert.True(AudioListener.volume <= 0f);
        Assert.True(Hud.invincible);
        Host.Seconds(1.7f);
        Assert.Equal(-1, FileBasedPrefs.GetInt("Currency", -1));
        Host.Seconds(0.2f);
        Assert.Equal((55, "Apartment"), (FileBasedPrefs.GetInt("Currency"), FileBasedPrefs.GetString("lastScene")));
        Assert.Equal(1, FileBasedPrefs.GetInt("jukebox"));
        Assert.True(Hud.invincible);
        Host.Seconds(1.8f);
        Assert.Equal("Apartment", Active);
        Host.Seconds(0.2f);
        Assert.Equal("City", Active);
        NoErrors();
    }

    [Fact]
    public void ADoorIsRefusedWhileTheHeldBombIsArmed()
    {
        Player();
        // The hidden bomb is what the hands hold, and its armed flag is the only thing that
        // changes between the refused attempt and the accepted one.
        var bomb = Hidden("Burger Bomb");
        bomb.AddComponent<burgerBombScript>().armed = true;
        newPlayerInteraction.instance.currentItem = bomb;
        var door = Door(sceneChangeScript.Scenes.city);
        Host.Step();

        door.Interact();
        // 5.2 s is past the five-second load, so still being in Apartment with no loading screen
        // means the armed bomb stopped the whole sequence rather than delaying it.
        Host.Seconds(5.2f);
        Assert.Equal("Apartment", Active);
        Assert.False(Exists("Loading Screen(Clone)"));

        bomb.GetComponent<burgerBombScript>().armed = false;
        door.Interact();
        Host.Seconds(5.2f);
        Assert.Equal("City", Active);
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(1, true)]
    public void ADoorMarkedUselessStaysOnlyOnceCharlieIsDefeated(int defeatCharlie, bool stays)
    {
        // The pref is stored before the rig and door exist. At 0 the useless door is expected to
        // be destroyed within two steps, after which Unity's == reports it as null. At 1 it
        // remains.
        FileBasedPrefs.SetInt("defeatcharlie", defeatCharlie);
        Player();
        var door = Door(sceneChangeScript.Scenes.museum);
        door.useless = true;
        Host.Step(2);
        Assert.Equal(stays, door != null);
    }

    [Theory]
    [InlineData("Sewers", "Sewers")]
    [InlineData("", "City")]
    public void ABespokeEntranceSetsTheLastSceneToItsName(string entrance, string lastScene)
    {
        Player();
        // Progress.lastScene starts as "City". A named bespoke entrance saves its name ("Sewers").
        // An empty name saves "City", the value set here, not the "Apartment" scene being left.
        Progress.lastScene = "City";
        var door = Door(sceneChangeScript.Scenes.sewers);
        door.enableBespokeEntrance = true;
        door.entranceName = entrance;
        Host.Step();

        door.Interact();
        Host.Seconds(5.2f);
        Assert.Equal("Sewers", Active);
        Assert.Equal(lastScene, FileBasedPrefs.GetString("lastScene"));
    }

    [Theory]
    [InlineData("English", "Door Locked", "It's sealed shut!")]
    [InlineData("German", "Tür verschlossen", "Fest verschlossen!")]
    public void TheWarehouseDoorIsSealedOnceTheFirstRecordingIsFound(string language, string title, string text)
    {
        // The language picks which localized note must appear, and rec1 = 1 seals the door. Shown
        // returns title, text and open state, and the open note must appear on Interact itself,
        // with the scene unchanged 5.2 s later.
        Player(language);
        Progress.rec1 = 1;
        var door = With<sceneChangeScriptWarehouse>("Warehouse Door");
        door.sceneToGoTo = sceneChangeScriptWarehouse.Scenes.warehouse;
        Host.Step();

        door.Interact();
        Assert.Equal((title, text, true), Shown(Note));
        Host.Seconds(5.2f);
        Assert.Equal("Apartment", Active);
    }

    [Fact]
    public void TheWarehouseDoorSavesAtOnceAndLoadsAtFiveSeconds()
    {
        Player();
        var door = With<sceneChangeScriptWarehouse>("Warehouse Door");
        door.sceneToGoTo = sceneChangeScriptWarehouse.Scenes.warehouse;
        Host.Step();
        Progress.currency = 9;

        // Unlike sceneChangeScript, which saves near 3 s, the warehouse door writes currency 9 and
        // lastScene during Interact. Its target is active as "OoB_2" between 4.9 s and 5.1 s.
        door.Interact();
        Assert.Equal((9, "Apartment"), (FileBasedPrefs.GetInt("Currency"), FileBasedPrefs.GetString("lastScene")));
        Host.Seconds(4.9f);
        Assert.Equal("Apartment", Active);
        Host.Seconds(0.2f);
        Assert.Equal("OoB_2", Active);
        NoErrors();
    }

    [Theory]
    [InlineData("Main Character", "Bungalow")]
    [InlineData("Car_Out", "Bungalow")]
    [InlineData("Shopping Cart", "Apartment")]
    public void ASceneTriggerTakesThePlayerOrTheCar(string who, string scene)
    {
        Player();
        // With workRetrieval = 1, the player or an object named "Car_Out" is expected to destroy
        // the "Get To Work Happy(Clone)" object within one step and to load Bungalow two steps
        // later, saving "Apartment". A "Shopping Cart" changes nothing, so lastScene keeps its ""
        // default.
        Progress.workRetrieval = 1;
        var happy = new GameObject("Get To Work Happy(Clone)");
        var trigger = With<sceneChangeTrigger>("Trigger");
        trigger.sceneToGoTo = sceneChangeTrigger.Scenes.bungalow;
        Host.Step();

        // Entrants other than the player are bare BoxColliders, so only the object's name tells
        // the car from the cart.
        Enter(trigger.gameObject, who == "Main Character" ? PlayerCollider : With<BoxCollider>(who));
        Host.Step();
        Assert.Equal(scene == "Bungalow", happy == null);
        Host.Step(2);
        Assert.Equal(scene, Active);
        Assert.Equal(scene == "Bungalow" ? "Apartment" : "", FileBasedPrefs.GetString("lastScene", ""));
    }

    [Theory]
    [InlineData("BurgerFarm", true)]
    [InlineData("City", false)]
    public void TheBurgerBarnDoorSpeaksOnlyWhenComingFromTheFarmAndLoadsAtFiveSeconds(string from, bool speaks)
    {
        // Host.Reset runs before anything is built, which makes "Drivethrough" the scene that is
        // later saved as lastScene.
        Host.Reset("Drivethrough");
        Player();
        Progress.lastScene = from;
        burgerBarnSceneChangeScript door = null, linked = null;
        dialogueScript dialogue = null;
        Build("Barn Door", g =>
        {
            door = g.AddComponent<burgerBarnSceneChangeScript>();
            door.sceneToGoTo = burgerBarnSceneChangeScript.Scenes.city;
            // The other door starts disabled and is passed as the door's "door" member. Coming
            // from "BurgerFarm", the dialogue stays enabled and the other door is destroyed; from
            // "City", the dialogue is off and the other door remains.
            linked = With<burgerBarnSceneChangeScript>("Other Door");
            linked.enabled = false;
            dialogue = g.AddComponent<dialogueScript>();
            Set(door, "door", linked);
            Set(door, "dialogue", dialogue);
        });
        Host.Step();
        Assert.Equal(speaks, dialogue.enabled);
        Assert.Equal(speaks, linked == null);

        Progress.currency = 3;
        door.Interact();
        // Timeline: at 1.9 s nothing is saved, at 2.1 s currency 3 and "Drivethrough" are saved,
        // and at 5.1 s City is active.
        Host.Seconds(1.9f);
        Assert.Equal(-1, FileBasedPrefs.GetInt("Currency", -1));
        Host.Seconds(0.2f);
        Assert.Equal((3, "Drivethrough"), (FileBasedPrefs.GetInt("Currency"), FileBasedPrefs.GetString("lastScene")));
        Host.Seconds(3f);
        Assert.Equal("City", Active);
        NoErrors();
    }

    [Theory]
    [InlineData(1, "50s_Diner")]
    [InlineData(0, "Sewers")]
    public void TheDoorBackToTheDinerOpensOnlyAfterTheSewers(int sewers, string scene)
    {
        Host.Reset("Sewers");
        // With "Sewers" at 1, the dialogue component is gone within two steps, Interact writes
        // lastScene "Sewers" at once, and "50s_Diner" is active by 3.2 s. With 0, nothing is saved
        // and the scene stays.
        FileBasedPrefs.SetInt("Sewers", sewers);
        Player();
        backToFlashbackDoor door = null;
        dialogueScript dialogue = null;
        Build("Manhole", g =>
        {
            door = g.AddComponent<backToFlashbackDoor>();
            dialogue = g.AddComponent<dialogueScript>();
            Set(door, "dialogue", dialogue);
        });
        Host.Step(2);
        Assert.Equal(sewers == 1, dialogue == null);

        door.Interact();
        Assert.Equal(sewers == 1 ? "Sewers" : "", FileBasedPrefs.GetString("lastScene", ""));
        Host.Seconds(3.2f);
        Assert.Equal(scene, Active);
    }

    [Fact]
    public void PeteysDoorOpensWhileHeSleepsSavingAtOnce()
    {
        Host.Reset("OoB_2");
        Player();
        // Petey's AI is present but disabled. In that state the door shows no note, saves "OoB_2"
        // at once and loads City between 4.9 s and 5.1 s.
        With<demonicPeteyAI>("Demonic Petey").enabled = false;
        var door = With<peteySceneChangeDoor>("Warehouse Door");
        door.sceneToGoTo = peteySceneChangeDoor.Scenes.city;
        Host.Step();

        door.Interact();
        Assert.False(Shown(Note).open);
        Assert.Equal("OoB_2", FileBasedPrefs.GetString("lastScene"));
        Host.Seconds(4.9f);
        Assert.Equal("OoB_2", Active);
        Host.Seconds(0.2f);
        Assert.Equal("City", Active);
    }

    [Fact]
    public void TheDreamTriggerSnapsThePlayerToItsSpot()
    {
        Player();
        var spot = new GameObject("Spot");
        spot.transform.position = new Vector3(4f, 2f, -7f);
        spot.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        var trigger = With<teleportTrigDream>("Teleport");
        Set(trigger, "teleportSpot", spot);
        Host.Step();

        // A crate entering leaves Body at the origin. Only the player's collider snaps Body to the
        // spot's position and its 90° yaw.
        Enter(trigger.gameObject, With<BoxCollider>("Crate"));
        Assert.Equal(Vector3.zero, Body.transform.position);
        Enter(trigger);
        Assert.Equal(spot.transform.position, Body.transform.position);
        Assert.Equal(spot.transform.rotation, Body.transform.rotation);
    }

    [Fact]
    public void ReturnToSenderSendsBodiesBackAndGlitchesThePlayer()
    {
        Player();
        // The sender sits at (0, 10, 5). The crate with a Rigidbody and the player Body are both
        // expected there afterwards, while the leaf, which has only a collider, keeps (2, -50, 0).
        // The glitch profile appears and is gone again within 1.1 s.
        var sender = new GameObject("Sender");
        sender.transform.position = new Vector3(0f, 10f, 5f);
        var trigger = With<returnToSenderScript>("Void");
        Host.Step();
        var crate = With<Rigidbody>("Crate");
        crate.transform.position = new Vector3(1f, -50f, 0f);
        var leaf = With<BoxCollider>("Leaf");
        leaf.transform.position = new Vector3(2f, -50f, 0f);

        Enter(trigger.gameObject, crate.gameObject.AddComponent<BoxCollider>());
        Enter(trigger.gameObject, leaf);
        Enter(trigger);
        Assert.Equal(sender.transform.position, crate.transform.position);
        Assert.Equal(new Vector3(2f, -50f, 0f), leaf.transform.position);
        Assert.Equal(sender.transform.position, Body.transform.position);
        Assert.True(Exists("Glitch Effect Profile"));
        Host.Seconds(1.1f);
        Assert.False(Exists("Glitch Effect Profile"));
    }
}
