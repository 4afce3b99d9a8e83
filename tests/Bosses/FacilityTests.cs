/*
 * Checks the facility level by building its objects by hand, driving them with interactions,
 * trigger and collision messages, animation events and stepped frames, and reading back saved
 * prefs, fired animator triggers, popups and which objects are active. Facility lays out the level
 * and steps one frame. StopDials, FitPipe and CharlieIn act for the player, and PowerAndPipes
 * chains the dial and pipe puzzles. Prefs set before Facility is called act as a loaded save.
 * Terminal, Press and Answer drive the separate pipe terminal through its three buttons.
 */
using System.Linq;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The facility where Charlie is kept: power, pipes, the cage, Charlie and the level's
// traps and screens.
public class FacilityTests : BossTest
{
    /// <summary>
    /// The scene name goes to BossTest; the level's objects come from Facility or from the smaller
    /// builders further down.
    /// </summary>
    public FacilityTests() : base("OoB_3") { }

    oob3Manager manager;
    evilCharlieAI charlie;
    Animator charlieAnim;
    powerCycler power;
    pipeSystemScript pipes;
    /// <summary>
    /// Slot i accepts only a pipe whose count is i + 1, as Facility sets it, and FitPipe indexes
    /// this array by slot.
    /// </summary>
    pipeTriggerScript[] slots = new pipeTriggerScript[3];
    cageButtonScript cage;
    levelStatusScreenScript screen;
    /// <summary>
    /// lastLight is the manager's only "onlights" entry and starts inactive, so its being active
    /// shows the last door opened; blocker is the manager's "interactionBlocker", and it is
    /// expected to be turned off once Charlie is beaten.
    /// </summary>
    GameObject lastLight, blocker;
    /// <summary>
    /// Index 0 is the facility music at volume 0.25 and index 1 the chase music at 0; the chase
    /// test reads both volumes.
    /// </summary>
    AudioSource[] music;

    /// <summary>
    /// A bare named object at a position, for the spots, screens, lights and holders the scripts
    /// take positions from or switch on and off.
    /// </summary>
    static GameObject Thing(string name, Vector3 position = default)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        return go;
    }

    /// <summary>
    /// Each named field gets its own AudioSource on c's object, so what was played can be read back
    /// per field.
    /// </summary>
    static void Sounds(Component c, params string[] fields)
    {
        foreach (string f in fields) Set(c, f, c.gameObject.AddComponent<AudioSource>());
    }

    // The facility as the scene holds it: the manager with its doors, lights and status screen,
    // Charlie asleep in his nest with the chase music, the power cycler, the pipe system with its
    // three slots, and the cage with its detector. Saves given before it is built are restored.
    void Facility(string language = "English")
    {
        // Player comes first, because it creates Progress, Note and Body, which the tests below
        // read.
        Player(language);
        // The flooded-save test expects the player at the Magma Trigger's position (0, 0, -20),
        // not at the spawn's (0, 0, -30), which is why the two positions differ.
        Thing("Magma Spawn", new Vector3(0f, 0f, -30f));
        Thing("Magma Trigger", new Vector3(0f, 0f, -20f));
        // The same grill is given to both the manager and the power cycler.
        var grill = With<grilltopScript>("Grill");
        screen = Build("Status Screen", g =>
        {
            var s = g.AddComponent<levelStatusScreenScript>();
            // Each of the three rows gets a row object and two labels; Row(i) reads the row object
            // back.
            foreach (int i in new[] { 1, 2, 3 })
            {
                Set(s, "objective" + i, Thing("Objective " + i));
                Set(s, "obj" + i, Label("Objective Label " + i));
                Set(s, "subobj" + i, Label("Sub Objective Label " + i));
            }
            // Three headings, then three sub-lines. The language test expects "Objective Label 1"
            // to read POWER in English and COURANT in French.
            s.english = new[] { "POWER", "PIPES", "CHARLIE", "Turn the dials", "Fit the pipes", "Cage him" };
            // Every other language listed here reuses the English lines, so French is the only one
            // that shows different text.
            foreach (string l in new[] { "spanish", "portuguese", "russian", "turkish", "simpchin", "tradchin", "korean", "japanese", "italian", "german", "polish" })
                Set(s, l, s.english);
            s.french = new[] { "COURANT", "TUYAUX", "CHARLIE", "Tourner", "Poser", "Enfermer" };
        }).GetComponent<levelStatusScreenScript>();
        // The chase test expects the facility track to fall to 0 and this chase track to rise to
        // about 0.27.
        music = new[] { With<AudioSource>("Facility Music"), With<AudioSource>("Chase Music") };
        music[0].volume = 0.25f;
        music[1].volume = 0f;
        Build("Music", g => Set(g.AddComponent<charlieMusicScript>(), "music", music));
        charlie = Build("Evil Charlie", g =>
        {
            // Charlie starts 10 units ahead of the origin, with his nest a further 10 behind him
            // at (0, 0, 20); the feeding test expects the nest as his destination once he naps.
            g.transform.position = new Vector3(0f, 0f, 10f);
            g.AddComponent<CapsuleCollider>();
            g.AddComponent<UnityEngine.AI.NavMeshAgent>();
            g.AddComponent<Animator>();
            var c = g.AddComponent<evilCharlieAI>();
            // SetParent without a second argument keeps the world position, so this child ends up
            // 0.5 above Charlie's origin.
            Thing("Charlie LOS", new Vector3(0f, 0.5f, 10f)).transform.SetParent(g.transform);
            Sounds(c, "footstepSource", "scream", "screamEnd", "idleSounds", "deathScream");
            Set(c, "eatSpot", Thing("Eat Spot", new Vector3(5f, 0f, 5f)));
            Set(c, "nestSpot", Thing("Nest", new Vector3(0f, 0f, 20f)));
        }).GetComponent<evilCharlieAI>();
        charlieAnim = charlie.GetComponent<Animator>();
        lastLight = Thing("Exit Light");
        // The exit light starts off; only the last door being opened turns it on.
        lastLight.SetActive(false);
        blocker = Thing("Interaction Blocker");
        manager = Build("Facility Manager", g =>
        {
            var m = g.AddComponent<oob3Manager>();
            // This is the key that the win test reads and that the flooded-save test sets in
            // advance.
            m.lastDoorPlayerPref = "defeatcharlie";
            Set(m, "charlie", charlie.gameObject);
            Set(m, "magma", With<Animator>("Magma").gameObject);
            Set(m, "offlights", new[] { Thing("Dark Light") });
            Set(m, "onlights", new[] { lastLight });
            Set(m, "interactionBlocker", blocker);
            foreach (string f in new[] { "assetDoorAnim", "pipeDoorAnim", "storageRoomDoor", "surgeryRoomDoor" }) Set(m, f, With<Animator>(f));
            Sounds(m, "blastDoorSound", "pipeDoorSound", "announcer", "warning");
            Set(m, "grill", grill);
            Set(m, "grillLight", Thing("Grill Light"));
            Set(m, "statusScreens", new[] { screen });
        }).GetComponent<oob3Manager>();
        power = Build("Power Cycler", g =>
        {
            var p = g.AddComponent<powerCycler>();
            // The tests read screen_failure and screen_success to see how a dial round ended.
            foreach (string f in new[] { "screen_game", "screen_failure", "screen_default", "screen_success" }) Set(p, f, Thing(f));
            // The four dials are named phase1 to phase4, and StopDials turns them by name.
            foreach (int i in new[] { 1, 2, 3, 4 }) Set(p, "phase" + i, With<RectTransform>("Dial " + i, g.transform));
            Sounds(p, "blipSource", "buttonSource", "successSound", "facilityPowerup", "powerSource", "warning");
            Set(p, "blips", Clips("Blip"));
            Set(p, "buttonClips", Clips("Button"));
            Set(p, "investPoint", Thing("Cycler Noise", new Vector3(3f, 0f, 3f)));
            Set(p, "anim", g.AddComponent<Animator>());
            Set(p, "lights", new[] { With<Light>("Facility Light") });
            Set(p, "grillLight", Thing("Cycler Grill Light"));
            Set(p, "grilltop", grill);
            // The stop button is made a child so that StopDials can find it with
            // GetComponentInChildren.
            With<powerCycler_button>("Stop Button", g.transform);
        }).GetComponent<powerCycler>();
        pipes = Build("Pipe System", g =>
        {
            var p = g.AddComponent<pipeSystemScript>();
            // Finishing the pipes saves under this key. A save holding it is expected to show
            // every finished pipe.
            p.playerpref = "pipepuzzle";
            // Five arrays of three named objects each, such as "steam 1" to "steam 3", each given
            // to the field of the same name.
            var parts = new[] { "completedPipesPos", "pipeHolos", "steam", "finishedPipes", "findablePipes" }
                .ToDictionary(f => f, f => Enumerable.Range(1, 3).Select(i => Thing(f + " " + i)).ToArray());
            foreach (var part in parts) Set(p, part.Key, part.Value);
            foreach (GameObject s in parts["steam"]) With<ParticleSystem>("Steam", s.transform);
            // Finished pipes start hidden, so when they are all active the pipes are done or were
            // restored from a save.
            foreach (GameObject f in parts["finishedPipes"]) f.SetActive(false);
            for (int i = 0; i < 3; i++)
            {
                slots[i] = With<pipeTriggerScript>("Pipe Trigger " + (i + 1), g.transform);
                // Slot 0 takes pipe count 1, slot 1 takes 2, and slot 2 takes 3.
                slots[i].pipeCount = i + 1;
            }
            Set(p, "pipeTriggers", slots.Select(s => s.gameObject).ToArray());
            Set(p, "steamReleaseSFX", Enumerable.Range(0, 3).Select(_ => g.AddComponent<AudioSource>()).ToArray());
            Set(p, "pipeConnect", Enumerable.Range(0, 3).Select(_ => g.AddComponent<AudioSource>()).ToArray());
        }).GetComponent<pipeSystemScript>();
        cage = Build("Cage Button", g =>
        {
            var c = g.AddComponent<cageButtonScript>();
            Set(c, "cageAnim", With<Animator>("Cage"));
            Set(c, "fire", new[] { With<ParticleSystem>("Incinerator Fire") });
            Sounds(c, "gateClose", "incinerator", "charlieBell");
        }).GetComponent<cageButtonScript>();
        // CharlieIn finds this detector by its name.
        With<charlieDetect>("Cage Detector");
        // The flooded-save test asserts the restored player position straight after Facility, so
        // the restore has to happen within this one frame.
        Host.Step();
    }

    /// <summary>
    /// Each angle sets the next dial's z rotation and then presses stop once, so two angles stop
    /// only two dials. In the tests, 12, 348 and 359 count as near zero, while 13 on the second
    /// dial is a miss.
    /// </summary>
    void StopDials(params float[] angles)
    {
        var button = power.GetComponentInChildren<powerCycler_button>();
        for (int i = 0; i < angles.Length; i++)
        {
            Get<RectTransform>(power, "phase" + (i + 1)).transform.localEulerAngles = new Vector3(0f, 0f, angles[i]);
            button.Interact();
        }
    }

    /// <summary>
    /// The pipe's count must equal the slot's pipeCount for the fit to count.
    /// </summary>
    static GameObject Pipe(int count)
    {
        var pipe = With<CapsuleCollider>("Missing Pipe " + count).gameObject;
        pipe.AddComponent<Rigidbody>();
        pipe.AddComponent<missingPipeScript>().pipeCount = count;
        return pipe;
    }

    /// <summary>
    /// The pipe is made fresh and has no parent, so it is not in the player's hand; a held pipe is
    /// ignored.
    /// </summary>
    void FitPipe(int slot) => slots[slot].SendMessage("OnTriggerEnter", Pipe(slot + 1).GetComponent<Collider>());

    /// <summary>
    /// Four dials at 0 win the power round. The 1.6 s wait lets each pipe settle before the next,
    /// because a second pipe sent at once is refused.
    /// </summary>
    void PowerAndPipes()
    {
        StopDials(0f, 0f, 0f, 0f);
        for (int i = 0; i < 3; i++)
        {
            FitPipe(i);
            Host.Seconds(1.6f);
        }
    }

    /// <summary>
    /// Passing OnTriggerExit takes Charlie back out of the cage.
    /// </summary>
    void CharlieIn(string message = "OnTriggerEnter") => GameObject.Find("Cage Detector").SendMessage(message, charlie.GetComponent<Collider>());

    [Fact]
    public void PoweredPipedAndCagedCharlieIsIncineratedAndTheLastDoorOpens()
    {
        Facility();
        PowerAndPipes();
        Assert.Equal(1, FileBasedPrefs.GetInt("OOB3Power", 0));
        Assert.Equal(1, FileBasedPrefs.GetInt("pipepuzzle", 0));
        Assert.True(manager.powerOn && manager.pipesFinished);

        // With power and pipes done and Charlie inside, the cage is expected to close and burn him
        // within the 2.1 s that follow.
        CharlieIn();
        cage.Interact();
        Host.Seconds(2.1f);
        Assert.Contains("Close", Get<Animator>(cage, "cageAnim").firedTriggers);
        Assert.Contains("Dead", charlieAnim.firedTriggers);
        // The check uses == null rather than Assert.Null, because a destroyed Unity object only
        // compares equal to null.
        Assert.True(evilCharlieAI.instance == null);
        Assert.Equal(1, FileBasedPrefs.GetInt("defeatcharlie", 0));
        Assert.Equal(1, Progress.defeatCharlie);
        Assert.Contains("ACH_DefeatCharlie", SteamUserStats.achieved);
        Assert.True(lastLight.activeSelf);
        Assert.False(blocker.activeSelf);
        NoErrors();
    }

    GameObject Row(int i) => Get<GameObject>(screen, "objective" + i);

    [Theory]
    [InlineData("", "English", "TURN ON POWER", "POWER")]
    [InlineData("OOB3Power", "English", "FIX PIPE ASSEMBLY", "POWER")]
    [InlineData("pipepuzzle", "French", "Contenir Charlie", "COURANT")]
    public void TheObjectiveAndStatusScreenFollowTheSavedProgressInTheLanguage(string saved, string language, string objective, string firstLine)
    {
        // An empty key means no save. Otherwise the key is saved as 1 before the level is built.
        if (saved != "") FileBasedPrefs.SetInt(saved, 1);
        Facility(language);
        Host.Seconds(1.1f);
        Assert.Equal(objective, Objective);
        Assert.Equal(firstLine, GameObject.Find("Objective Label 1").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal(saved == "OOB3Power", Get<GameObject>(power, "screen_success").activeSelf);
        // A saved pipe key is expected to show every finished pipe; without it, at least one stays
        // hidden.
        Assert.Equal(saved == "pipepuzzle", Get<GameObject[]>(pipes, "finishedPipes").All(p => p.activeSelf));
        NoErrors();
    }

    [Fact]
    public void AFloodedSaveRestoresBothObjectivesAndTheFloodAndAWonSaveTheLastDoor()
    {
        FileBasedPrefs.SetInt("MagmaFlood", 1);
        FileBasedPrefs.SetInt("defeatcharlie", 1);
        Facility();
        Assert.Equal(new Vector3(0f, 0f, -20f), Body.transform.position);
        Assert.True(manager.powerOn && manager.pipesFinished);
        // The & gives 1 only when both keys are 1. The power and pipe progress restored here are
        // saved under OOB3Power and OOB3Pipes, not the pipe system's own key.
        Assert.Equal(1, FileBasedPrefs.GetInt("OOB3Power", 0) & FileBasedPrefs.GetInt("OOB3Pipes", 0));
        Assert.Contains("Rise", Get<GameObject>(manager, "magma").GetComponent<Animator>().firedTriggers);
        Assert.True(lastLight.activeSelf);

        // After 2.1 s, only the third row (CHARLIE) is expected to stay on the status screen.
        Host.Seconds(2.1f);
        Assert.False(Row(1).activeSelf || Row(2).activeSelf);
        Assert.True(Row(3).activeSelf);
        NoErrors();
    }

    [Fact]
    public void TheMagmaFloodsOnceThePipesAreDoneAndTheFloodTriggerSetsOffExplosionsOnce()
    {
        Facility();
        var magma = With<magmaTrigger>("Magma Floor").gameObject;
        // Before the pipes are done, entering the magma floor saves nothing.
        magma.SendMessage("OnTriggerEnter", PlayerCollider);
        Assert.Equal(0, FileBasedPrefs.GetInt("MagmaFlood", 0));

        PowerAndPipes();
        magma.SendMessage("OnTriggerEnter", PlayerCollider);
        Assert.Equal(1, FileBasedPrefs.GetInt("MagmaFlood", 0));
        // After 8.1 s, the manager is expected to report that the magma has risen.
        Host.Seconds(8.1f);
        Assert.True(manager.magmaRise);

        var flood = Build("Flood Trigger", g =>
        {
            var f = g.AddComponent<magmaFloodTrigger>();
            Set(f, "flood", g.AddComponent<AudioSource>());
            Set(f, "anim", g.AddComponent<Animator>());
            Set(f, "explosionSpots", new[] { Thing("Blast Spot") });
        });
        // The flood trigger is entered twice, 18 s apart. The explosions are counted within a
        // range rather than exactly, while the Flood trigger must fire exactly once.
        flood.SendMessage("OnTriggerEnter", PlayerCollider);
        Host.Seconds(18f);
        flood.SendMessage("OnTriggerEnter", PlayerCollider);
        Host.Seconds(18f);
        Assert.InRange(Object.FindObjectsOfType<Transform>().Count(t => t.name == "Large Explosion(Clone)"), 6, 11);
        Assert.Single(flood.GetComponent<Animator>().firedTriggers, "Flood");
        NoErrors();
    }

    [Fact]
    public void AMissedDialAlertsCharlieAndTheGameRestartsFourDialsNearZeroWin()
    {
        Facility();
        // The second dial is 13 off, a miss: Charlie hears it at once and goes to investigate, the
        // failure screen shows after 1.1 s, and 5 s later the round is back in the game phase with
        // nothing saved.
        StopDials(0f, 13f);
        Assert.True(charlie.heardSomething);
        Assert.Equal(evilCharlieAI.Behaviors.investigate, charlie.behavior);
        Host.Seconds(1.1f);
        Assert.True(Get<GameObject>(power, "screen_failure").activeSelf);
        Host.Seconds(5f);
        Assert.Equal(powerCycler.Phases._game, power.phases);
        Assert.Equal(0, FileBasedPrefs.GetInt("OOB3Power", 0));

        // Read as distances from zero, these angles are 12, 12, 0 and 1, and all four count as a
        // win.
        StopDials(12f, 348f, 0f, 359f);
        Assert.Equal(powerCycler.Phases._win, power.phases);
        Assert.Equal(1, FileBasedPrefs.GetInt("OOB3Power", 0));
        Assert.Equal("FIX PIPE ASSEMBLY", Objective);
        NoErrors();
    }

    [Theory]
    [InlineData("English", "Slow Down!", "One pipe at a time, please...")]
    [InlineData("Spanish", "¡Más despacio!", "No más de una tubería a la vez.")]
    public void PipesFitOneAtATimeAndAHeldPipeIsIgnored(string language, string title, string text)
    {
        Facility(language);
        var held = Pipe(1);
        // Parenting the pipe to Body stands for the player holding it, and the slot must then not
        // start moving it.
        held.transform.SetParent(Body.transform);
        slots[0].SendMessage("OnTriggerEnter", held.GetComponent<Collider>());
        Assert.False(pipes.isLerping);

        // Two pipes arrive in the same moment: the first is accepted, and the second brings up the
        // "one at a time" popup.
        FitPipe(0);
        FitPipe(1);
        Assert.Equal((title, text, true), Shown(Note));
        Host.Seconds(1.6f);
        // After 1.6 s the first pipe sits within 0.01 of its finished spot and its slot is off,
        // while slot 1 stays active because its pipe was refused.
        Assert.True(Vector3.Distance(pipes.currentGameObject.transform.position, Get<GameObject[]>(pipes, "completedPipesPos")[0].transform.position) < 0.01f);
        Assert.False(slots[0].gameObject.activeSelf);
        Assert.True(slots[1].gameObject.activeSelf);
        Assert.False(pipes.isFinished);
        NoErrors();
    }

    [Theory]
    [InlineData("English", "Charlie", "You should wait until he's inside the cage first!")]
    [InlineData("French", "Modèle Charlie", "Tu devrais attendre qu'il soit dans la cage")]
    public void TheCageNeedsPowerPipesAndCharlieInside(string language, string title, string text)
    {
        Facility(language);
        // Before power and pipes are done, pressing the cage does nothing, not even a popup.
        CharlieIn();
        cage.Interact();
        Assert.Equal("", Note.shownTitle);

        PowerAndPipes();
        // Once the puzzles are done but Charlie is outside, the popup shows, the cage does not
        // close and nothing is saved.
        CharlieIn("OnTriggerExit");
        cage.Interact();
        Assert.Equal((title, text, true), Shown(Note));
        Assert.Empty(Get<Animator>(cage, "cageAnim").firedTriggers);
        Assert.Equal(0, FileBasedPrefs.GetInt("defeatcharlie", 0));
        NoErrors();
    }

    [Fact]
    public void AwakeCharlieChasesASeenPlayerToTheChaseMusicAndAttacksWithinReach()
    {
        Facility();
        // Waking Charlie with the player in sight turns him to the chase within two frames.
        charlieAnim.RaiseAnimationEvent("WakeUp");
        Host.Step(2);
        Assert.Equal(evilCharlieAI.Behaviors.chase, charlie.behavior);

        // 60 frames are one second of unscaled time; by then the music has switched tracks,
        // Charlie is attacking with his agent stopped, and the Attack event costs one health, 7 to
        // 6.
        Host.Step(60);
        Assert.True(music[0].volume <= 0f);
        Assert.InRange(music[1].volume, 0.27f, 0.275f);
        Assert.Contains("Attack", charlieAnim.firedTriggers);
        Assert.True(charlie.GetComponent<UnityEngine.AI.NavMeshAgent>().isStopped);
        charlieAnim.RaiseAnimationEvent("Attack");
        Assert.Equal(6, Progress.health);
        NoErrors();
    }

    [Fact]
    public void AnEggCharlieLaysRollsToThePlayerAndAHardHitBlowsItUpAlertingCharlie()
    {
        Facility();
        // The egg source is placed before the Hatch event, which spawns the egg there.
        Set(charlie, "eggSource", Thing("Egg Source", new Vector3(3f, 0f, 0f)));
        charlieAnim.RaiseAnimationEvent("Hatch");
        var egg = GameObject.Find("Charlie Egg(Clone)");
        var pan = Food("Frying Pan", "Equippable").GetComponent<Collider>();
        Host.Step();
        // A soft knock at speed 0.5 followed by the player's touch only sets the egg rolling.
        Host.Collide(egg, pan, egg.transform.position, Vector3.right * 0.5f);
        egg.SendMessage("OnTriggerEnter", PlayerCollider);
        Host.Step();
        Assert.True(egg.GetComponent<charlieEggScript>().canRoll);

        // A knock at speed 3 destroys the egg, costs one health and alerts Charlie.
        Host.Collide(egg, pan, egg.transform.position, Vector3.right * 3f);
        Host.Step();
        Assert.True(egg == null);
        Assert.Equal(6, Progress.health);
        Assert.True(charlie.heardSomething);
        NoErrors();
    }

    [Theory]
    [InlineData("English", "Slow Down!", "One ingredient at a time!", "Incomplete Burger!", "Make sure your sandwich has all 5 toppings!")]
    [InlineData("French", "Pas si vite\u00A0!", "Un ingrédient à la fois", "Burger incomplet !", "Il te faut un sandwich et les 5 types de garniture!")]
    public void ThreeEvilDeluxeOneAtATimeOpenTheHatchAndFedCharlieNaps(string language, string slow, string slowText, string incomplete, string incompleteText)
    {
        Facility(language);
        var bowl = Build("Food Bowl", g =>
        {
            var b = g.AddComponent<charlieFoodBowlTrigger>();
            Set(b, "burgerPos", Enumerable.Range(1, 3).Select(i => Thing("Burger Spot " + i)).ToArray());
            Set(b, "doorHatch", g.AddComponent<Animator>());
            Set(b, "ventSound", g.AddComponent<AudioSource>());
        }).GetComponent<charlieFoodBowlTrigger>();
        Host.Step();
        // Fries are not an Evil Deluxe, so the bowl shows the incomplete-burger popup.
        bowl.SendMessage("OnTriggerEnter", Food("Fries").GetComponent<Collider>());
        Assert.Equal((incomplete, incompleteText, true), Shown(Note));

        // second is made first but sent second: it comes right after another burger, so it is
        // refused, and it is accepted 0.6 s later.
        var second = Food("Evil Deluxe").GetComponent<Collider>();
        bowl.SendMessage("OnTriggerEnter", Food("Evil Deluxe").GetComponent<Collider>());
        bowl.SendMessage("OnTriggerEnter", second);
        Assert.Equal((slow, slowText, true), Shown(Note));
        Host.Seconds(0.6f);
        bowl.SendMessage("OnTriggerEnter", second);
        Host.Seconds(0.6f);
        // The third accepted burger fills the bowl and opens the hatch.
        bowl.SendMessage("OnTriggerEnter", Food("Evil Deluxe").GetComponent<Collider>());
        Assert.True(bowl.fullBowl);
        Assert.Contains("Open", bowl.GetComponent<Animator>().firedTriggers);

        // A fed Charlie who reaches the eat trigger while seeking food naps, heading for the nest
        // at (0, 0, 20).
        charlie.SwitchBehavior(evilCharlieAI.Behaviors.seekfood);
        With<eatTriggerCharlie>("Eat Trigger").SendMessage("OnTriggerEnter", charlie.GetComponent<Collider>());
        Assert.Equal(evilCharlieAI.Behaviors.naptime, charlie.behavior);
        Assert.Equal(new Vector3(0f, 0f, 20f), charlie.GetComponent<UnityEngine.AI.NavMeshAgent>().destination);
        NoErrors();
    }

    [Fact]
    public void ALockerBreaksWhenChasingCharlieReachesIt()
    {
        Facility();
        var locker = Thing("Locker");
        var inside = With<insideLockerTrigger>("Inside Locker", locker.transform).gameObject;
        var crash = With<AudioSource>("Locker Crash", inside.transform);
        crash.clip = Clip("Metal Crash");
        Host.Step();
        // While Charlie sleeps, his entering the locker leaves it whole.
        inside.SendMessage("OnTriggerEnter", charlie.GetComponent<Collider>());
        Host.Step();
        Assert.False(locker == null);

        charlieAnim.RaiseAnimationEvent("WakeUp");
        Host.Step(2);
        // Once Charlie is chasing, staying inside breaks the locker. The crash sound, though made
        // under the locker, is expected to outlive it and play once, and a Metal Break copy
        // appears.
        inside.SendMessage("OnTriggerStay", charlie.GetComponent<Collider>());
        Host.Step();
        Assert.True(locker == null);
        Assert.True(crash != null && crash.played.Count == 1);
        Assert.NotNull(GameObject.Find("Metal Break(Clone)"));
        NoErrors();
    }

    /// <summary>
    /// Three hidden blasts go into fields e1 to e3, and the last one is returned so that its
    /// activity shows when the sequence ends.
    /// </summary>
    GameObject EndExplosions()
    {
        var blasts = Enumerable.Range(1, 3).Select(i => Thing("Blast " + i)).ToArray();
        foreach (GameObject b in blasts) b.SetActive(false);
        Build("End Explosions", g =>
        {
            var e = g.AddComponent<endExplosionScript>();
            e.playerprefid = "endexplosion";
            for (int i = 0; i < 3; i++) Set(e, "e" + (i + 1), blasts[i]);
            Set(e, "sounds", Clips("Explosion"));
            Set(e, "explosions", blasts.Select(b => g.AddComponent<AudioSource>()).ToArray());
        });
        return blasts[2];
    }

    [Fact]
    public void AfterCharlieTheEndExplosionsGoOffOncePerSave()
    {
        Player();
        // Here Progress, not a saved pref, marks Charlie as beaten.
        Progress.defeatCharlie = 1;
        var last = EndExplosions();
        // The last blast is still off at 6.4 s and on by 6.6 s, and the run is saved under
        // endexplosion.
        Host.Seconds(6.4f);
        Assert.False(last.activeSelf);
        Host.Seconds(0.2f);
        Assert.True(last.activeSelf);
        Assert.Equal(1, FileBasedPrefs.GetInt("endexplosion", 0));

        // With endexplosion saved, a second build keeps the last blast off even after 7 s.
        last = EndExplosions();
        Host.Seconds(7f);
        Assert.False(last.activeSelf);
        NoErrors();
    }

    GameObject Chaos(Material glitch, MeshRenderer building) => Build("City Chaos", g =>
    {
        var c = g.AddComponent<cityChaosScript>();
        Set(c, "randomMats", new[] { building });
        Set(c, "randomMaterials", new[] { glitch });
        Set(c, "skyboxMaterials", new[] { glitch });
        Set(c, "simChangeSounds", Clips("Sim Change"));
        Set(c, "simChange", g.AddComponent<AudioSource>());
    });

    [Fact]
    public void TheCityGlitchesOnlyAfterCharlieIsDefeated()
    {
        Player();
        var glitch = new Material(Shader.Find("Standard")) { name = "Glitch" };
        var building = With<MeshRenderer>("Building");
        var chaos = Chaos(glitch, building);
        // Without the saved defeatcharlie key, the chaos object is gone within two frames.
        Host.Step(2);
        Assert.True(chaos == null);

        FileBasedPrefs.SetInt("defeatcharlie", 1);
        chaos = Chaos(glitch, building);
        Host.Step(2);
        // Turning the chaos on swaps the building's first material and the skybox for the glitch
        // material and adds a Glitch Effect Profile object.
        cityChaosScript.instance.EnableChaos();
        Assert.Same(glitch, building.sharedMaterials[0]);
        Assert.Same(glitch, RenderSettings.skybox);
        Assert.True(GameObject.Find("Glitch Effect Profile") != null);
        Host.Seconds(40f);
        // Over 40 s, the change sound is expected to play exactly twice.
        Assert.Equal(2, chaos.GetComponent<AudioSource>().played.Count);
        NoErrors();
    }

    // The pipe terminal: start, game, win and lose screens, four seal sequences waiting inactive,
    // the answer labels with their selection spots, and the three buttons.
    pipeSequenceScript Terminal() => Build("Pipe Terminal", g =>
    {
        var t = g.AddComponent<pipeSequenceScript>();
        // There are four answer labels, each matched to a selection spot at y = -1 down to -4.
        t.problem = Label("Problem");
        t.answers = Enumerable.Range(1, 4).Select(i => Label("Answer " + i)).ToList();
        t.selectionIcon = Thing("Selection Icon");
        t.selectionSpots = Enumerable.Range(1, 4).Select(i => Thing("Spot " + i, new Vector3(0f, -i, 0f))).ToList();
        foreach (string f in new[] { "gameScreen", "startScreen", "winScreen", "loseScreen", "sequence1", "sequence2", "sequence3", "sequence4" })
        {
            var part = Thing(f);
            part.transform.SetParent(g.transform);
            // Only the start screen begins active; every screen and sequence begins inactive.
            part.SetActive(f == "startScreen");
            if (f.StartsWith("sequence")) part.AddComponent<pipeSeal>();
            Set(t, f, part);
        }
        // The lose screen's failure script gets its own label, which the first terminal test
        // expects to read "..." once the restart has happened.
        Set(Get<GameObject>(t, "loseScreen").AddComponent<pipeSequence_failure>(), "t", Label("Failure Text"));
        With<pipeSequence_Select>("Select", g.transform);
        With<pipeSequence_Next>("Next", g.transform);
        With<pipeSequence_Previous>("Previous", g.transform);
    }).GetComponent<pipeSequenceScript>();

    /// <summary>
    /// Finds the button of type T under the terminal and presses it through IInteractive.
    /// </summary>
    static void Press<T>(pipeSequenceScript t) where T : Component => ((IInteractive)t.GetComponentInChildren<T>()).Interact();

    // Reads the two gauges as the player does, adds them up and picks that seal, or the next one.
    static void Answer(pipeSequenceScript t, bool right)
    {
        // Sums every "Diameter N" number in the problem. For example, gauges of 12 and 30 give 42,
        // so the label searched for is "42 mm".
        int seal = System.Text.RegularExpressions.Regex.Matches(t.problem.text, @"Diameter (\d+)").Sum(m => int.Parse(m.Groups[1].Value));
        int index = t.answers.FindIndex(a => a.text == seal + " mm") + (right ? 0 : 1);
        // This counts from the first answer. A wrong answer takes the next index, and % 4 wraps
        // it, so being wrong on the fourth selects the first. If no label matches, FindIndex gives
        // -1, the loop presses nothing, and the first answer is selected.
        for (int i = 0; i < index % 4; i++) Press<pipeSequence_Next>(t);
        Press<pipeSequence_Select>(t);
    }

    [Fact]
    public void ThePipeTerminalTakesFourRightSealsAndAWrongOneSendsItBackToTheStart()
    {
        Player();
        var t = Terminal();
        Host.Step();
        // Select on the start screen starts sequence one. Previous from the first spot wraps to
        // the fourth at y = -4, and Next wraps back to the first, which is where Answer assumes it
        // starts.
        Press<pipeSequence_Select>(t);
        Assert.True(Get<GameObject>(t, "sequence1").activeSelf);
        Press<pipeSequence_Previous>(t);
        Assert.Equal(new Vector3(0f, -4f, 0f), t.selectionIcon.transform.localPosition);
        Press<pipeSequence_Next>(t);
        Assert.Equal(new Vector3(0f, -1f, 0f), t.selectionIcon.transform.localPosition);

        // A wrong seal opens the lose screen; 4.1 s later the start screen is back.
        Answer(t, right: false);
        Assert.True(Get<GameObject>(t, "loseScreen").activeSelf);
        Host.Seconds(4.1f);
        Assert.Equal("...", GameObject.Find("Failure Text").GetComponent<TextMeshProUGUI>().text);
        Assert.True(Get<GameObject>(t, "startScreen").activeSelf);

        Press<pipeSequence_Select>(t);
        // Four right seals in a row win: the fourth sequence is hidden and the win screen shows.
        for (int i = 0; i < 4; i++) Answer(t, right: true);
        Assert.Equal(pipeSequenceScript.States.win, t.states);
        Assert.False(Get<GameObject>(t, "sequence4").activeSelf);
        Assert.True(Get<GameObject>(t, "winScreen").activeSelf);
        NoErrors();
    }

    [Fact]
    public void AfterFailingSequenceTwoTheRestartShowsSequenceOneItsOwnFreshGauges()
    {
        Player();
        var t = Terminal();
        Host.Step();
        Press<pipeSequence_Select>(t);
        // The seals seed the random numbers from the clock's milliseconds; let some pass so that
        // sequence two gets other gauges than sequence one.
        System.Threading.Thread.Sleep(2);
        // Sequence one is answered right and sequence two wrong, so the restart has to show
        // sequence one again.
        Answer(t, right: true);
        Answer(t, right: false);
        Host.Seconds(4.1f);

        Press<pipeSequence_Select>(t);
        var seal = Get<GameObject>(t, "sequence1").GetComponent<pipeSeal>();
        // The problem text is rebuilt from the first seal's own two gauge values, each line ending
        // in " mm \n".
        Assert.Equal($"GAUGE (1): Flow Diameter {seal.pipe1} mm \nGAUGE (2): Flow Diameter {seal.pipe2} mm \n", t.problem.text);
        Answer(t, right: true);
        Assert.True(Get<GameObject>(t, "sequence2").activeSelf);
        Assert.Equal(pipeSequenceScript.States.game, t.states);
        NoErrors();
    }
}
