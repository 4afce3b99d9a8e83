/*
 * Drives the first-dream tutorial: the pop-up windows built from tutorialScript, the triggers that
 * spawn them, the assembly board, the tutorial customer, the special tutorial that opens the
 * restaurant, and the tutorial sign. Each test builds its parts after Player() and steps once. It
 * then presses keys with Host.Press, advances time with Host.Seconds or enters triggers. It reads
 * Time.timeScale, FileBasedPrefs keys such as "Tutorial3", and the pause state on
 * playerFunctionHelper.instance. A shown pop-up is expected to hold timeScale at 0 until its own
 * closing input. After that it is destroyed, its pref is set to 1 and timeScale goes back to 1.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using Xunit;

// The tutorial pop-ups, their triggers and the tutorial shift.
public class TutorialTests : TravelTest
{
    public TutorialTests() : base("First Dream Tutorial") { }

    /// <summary>
    /// Reads the key bound to an action from the "Keybindings" resource. First throws if that
    /// action has no entry, so the test fails at this call rather than at an assert.
    /// </summary>
    static KeyCode Bound(KeybindingActions action)
        => Resources.Load<Keybindings>("Keybindings").keybindingChecks.First(k => k.keybindingAction == action).keyCode;

    /// <summary>
    /// Builds a pop-up directly rather than through a trigger. tab makes Tab close it, e makes the
    /// interact key close it, and with neither set a left click closes it.
    /// </summary>
    static GameObject Tutorial(int number, bool tab = false, bool e = false) => Build("Tutorial " + number, g =>
    {
        var t = g.AddComponent<tutorialScript>();
        t.tutorialNumber = number;
        t.tabInstead = tab;
        t.eInstead = e;
    });

    /// <summary>
    /// Compares against the name of an instantiated copy, hence the "(Clone)" suffix.
    /// </summary>
    static bool PopPlayed(string clip) => AudioSource.playedAtPoint.Any(p => p.clip.name == clip + "(Clone)");

    // The employee manual the hands pick up, with its stats page, and the backpack beside it.
    void Manual()
    {
        // Sets up a manual with three material slots, one blank page and usageTimer 0.5, a "Stats"
        // label with statsPageScript, and a disabled backpack. The hands come from
        // newPlayerInteraction.instance, so Player must run first. They get a camera grab source,
        // four 0.5 s grab clips and the manual as "ems".
        new GameObject("EventSystem").AddComponent<EventSystem>();
        employeeManualScript manual = null;
        Build("Employee Manual", g =>
        {
            manual = g.AddComponent<employeeManualScript>();
            g.AddComponent<MeshRenderer>().materials = new Material[3];
            g.AddComponent<AudioSource>();
            manual.usageTimer = 0.5f;
            manual.pages = new List<Material> { new Material((Shader)null) };
            manual.firstButton = Child(g, "First Page");
            Set(manual, "statsText", Child(g, "Stats Text"));
            Set(manual, "notesText", Child(g, "Notes Text"));
        });
        Label("Stats").gameObject.AddComponent<statsPageScript>();
        With<newBackpackScript>("Backpack").enabled = false;
        var hands = newPlayerInteraction.instance;
        Set(hands, "grabSource", Cam.AddComponent<AudioSource>());
        Set(hands, "clips", Enumerable.Range(0, 4).Select(i => AudioClip.Create("Grab", 500, 1, 1000, false)).ToArray());
        Set(hands, "ems", manual);
    }

    [Fact]
    public void ATabTutorialHoldsTheGameUntilTabAndThenOpensTheManual()
    {
        Player();
        Manual();
        var tutorial = Tutorial(3, tab: true);
        Host.Step();
        // The first step already leaves timeScale at 0 with the player paused in tutorial mode,
        // and ResumePlayer is expected not to lift that pause.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(playerFunctionHelper.instance.playerIsPaused && playerFunctionHelper.instance.tutorial);
        Assert.True(PopPlayed("Tutorial_pop"));
        playerFunctionHelper.instance.ResumePlayer();
        Host.Step();
        Assert.True(playerFunctionHelper.instance.playerIsPaused);

        // After 2 s, the interact key and a click are both ignored. Only Tab closes tutorial 3,
        // saving "Tutorial3" = 1, ending tutorial mode, playing "Tutorial_pop_out" and equipping
        // the manual.
        Host.Seconds(2f);
        Host.Press(Bound(KeybindingActions.Interact));
        Host.Press(KeyCode.Mouse0);
        Assert.True(tutorial != null);
        Assert.Equal(0f, Time.timeScale);

        Host.Press(KeyCode.Tab);
        Assert.True(tutorial == null);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, FileBasedPrefs.GetInt("Tutorial3"));
        Assert.False(playerFunctionHelper.instance.tutorial);
        Assert.True(PopPlayed("Tutorial_pop_out"));
        Assert.True(newPlayerInteraction.instance.equipManual);
        NoErrors();
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void OtherTutorialsGoOnTheInteractKeyOrOnAClick(bool interact)
    {
        Player();
        var tutorial = Tutorial(4, e: interact);
        Host.Step();

        // The wrong input is pressed first, along with Tab, and must neither close the pop-up nor
        // save "Tutorial4". The right one then closes it, and 0.2 s later the player is unpaused
        // with no manual.
        Host.Press(interact ? KeyCode.Mouse0 : Bound(KeybindingActions.Interact));
        Host.Press(KeyCode.Tab);
        Assert.True(tutorial != null);
        Assert.Equal(0, FileBasedPrefs.GetInt("Tutorial4", 0));

        Host.Press(interact ? Bound(KeybindingActions.Interact) : KeyCode.Mouse0);
        Assert.True(tutorial == null);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, FileBasedPrefs.GetInt("Tutorial4"));
        Host.Seconds(0.2f);
        Assert.False(playerFunctionHelper.instance.playerIsPaused);
        Assert.False(newPlayerInteraction.instance.equipManual);
    }

    tutorialTriggerScript Trigger(GameObject tutorial, GameObject next) => Build("Tutorial Trigger", g =>
    {
        var t = g.AddComponent<tutorialTriggerScript>();
        Set(t, "tutorial", tutorial);
        t.enablesOtherTutorial = true;
        Set(t, "otherTutorial", new[] { next });
    }).GetComponent<tutorialTriggerScript>();

    [Fact]
    public void ATutorialTriggerShowsItsTutorialOnceEver()
    {
        Player();
        // The pop-up prefab the scene's trigger refers to.
        var prefab = new GameObject("Tutorial 5", true);
        prefab.AddComponent<tutorialScript>().tutorialNumber = 5;
        var next = Hidden("Next Tutorial Trigger");
        var trigger = Trigger(prefab, next);
        Host.Step();

        // A crate is ignored. Two player entries leave a single tutorialScript, enable the next
        // trigger and stop time.
        Enter(trigger.gameObject, With<BoxCollider>("Crate"));
        Assert.False(Exists("Tutorial 5(Clone)") || next.activeSelf);
        Enter(trigger);
        Enter(trigger);
        Host.Step();
        Assert.Single(Object.FindObjectsOfType<tutorialScript>());
        Assert.True(next.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        // A click closes the pop-up. A new trigger for the same tutorial then destroys itself
        // within one step.
        Host.Press(KeyCode.Mouse0);
        Assert.False(Exists("Tutorial 5(Clone)"));
        var again = Trigger(prefab, Hidden("Other"));
        Host.Step();
        Assert.True(again == null);
    }

    // The tutorial's assembly mat: stack slots, sounds and its three tutorial events.
    static finalAssemblySystem Board() => Build("Tutorial Board", g =>
    {
        var b = g.AddComponent<finalAssemblySystem>();
        b.tutorialBoard = true;
        Set(b, "stackPositions", Enumerable.Range(0, 6).Select(i => Child(g, "Stack " + i)).ToArray());
        Set(b, "sandwichSounds", Enumerable.Range(0, 6).Select(i => AudioClip.Create("Sandwich", 500, 1, 1000, false)).ToArray());
        Set(b, "sandwichSoundSource", Sound(g));
        b.onIngredientPlace = new[] { new UnityEvent(), new UnityEvent(), new UnityEvent() };
    }).GetComponent<finalAssemblySystem>();

    static void Drop(finalAssemblySystem board, string name, string tag)
    {
        // Food is named and tagged as given. Meat also gets a disabled cook_BurgerScript already
        // at cooked level. Each piece collides with the board along a downward vector, and then
        // 0.2 s passes.
        var food = new GameObject(name) { tag = tag };
        food.AddComponent<BoxCollider>();
        food.AddComponent<Rigidbody>();
        if (tag == "Meat")
        {
            var meat = food.AddComponent<cook_BurgerScript>();
            meat.enabled = false;
            meat.level = cook_BurgerScript.CookLevel.cooked;
        }
        Host.Collide(board.gameObject, food.GetComponent<Collider>(), Vector3.zero, Vector3.down);
        Host.Seconds(0.2f);
    }

    static void Sandwich(finalAssemblySystem board)
    {
        // A sandwich takes 0.2 s per piece plus 0.6 s, 1.2 s in all.
        Drop(board, "BottomBun", "Sandwich Topping");
        Drop(board, "Patty", "Meat");
        Drop(board, "TopBun", "Sandwich Topping");
        Host.Seconds(0.6f);
    }

    [Fact]
    public void TheTutorialShiftStepsOnAtTheFirstSandwichAndAtTheBaggedOrder()
    {
        Player();
        GameObject[] steps = { Hidden("Step 1"), Hidden("Step 2"), Hidden("Step 3") };
        Build("Tutorial Manager", g => Set(g.AddComponent<tutorialManager>(), "tutorialSteps", steps));
        var board = Board();
        GameObject evil = Hidden("Evil Happy");
        AudioSource song = null;
        SkinnedMeshRenderer body = null;
        var customer = Build("Tutorial Customer", g =>
        {
            var c = g.AddComponent<tutorialCustomerScript>();
            Set(c, "song", song = Sound(g));
            Set(c, "evilHappy", evil);
            Set(c, "self", body = g.AddComponent<SkinnedMeshRenderer>());
        });
        Host.Step();
        // Only step 1 shows at first. The first sandwich makes sandwichesMade 1, sets hasCooked
        // and moves to step 2. A second sandwich leaves it at step 2.
        Assert.Equal(new[] { true, false, false }, steps.Select(s => s.activeSelf));

        Sandwich(board);
        Assert.Equal(1, Progress.sandwichesMade);
        Assert.True(tutorialManager.instance.hasCooked);
        Assert.Equal(new[] { false, true, false }, steps.Select(s => s.activeSelf));
        Sandwich(board);
        Assert.Equal(new[] { false, true, false }, steps.Select(s => s.activeSelf));

        // The customer ignores a patty. A "Paper Bag(Clone)" moves to step 3, and a second bag
        // keeps it there. The evil happy appears, the song and glitch profile start, and the
        // customer's renderer is turned off.
        Enter(customer, With<BoxCollider>("Patty"));
        Assert.False(evil.activeSelf);
        Enter(customer, With<BoxCollider>("Paper Bag(Clone)"));
        Enter(customer, With<BoxCollider>("Paper Bag(Clone)"));
        Assert.Equal(new[] { false, false, true }, steps.Select(s => s.activeSelf));
        Assert.True(evil.activeSelf && song.isPlaying && Exists("Glitch Effect Profile"));
        Assert.False(body.enabled);
        NoErrors();
    }

    [Fact]
    public void TheSpecialTutorialOpensTheRestaurantAtSevenSecondsAndSendsACustomerAtTen()
    {
        Player();
        // The shutters, music source, hidden clock icon and clocked-in time clock exist before the
        // special tutorial starts. The farm gets three orderable sandwiches, a shown closed sign,
        // a hidden open sign, one spawn point and one waiting position.
        new GameObject("Asset Containment Shutters").AddComponent<Animator>();
        With<AudioSource>("Scary Music Sound Source");
        Hud.clockIcon = Hidden("Clock Icon");
        With<timeClockSystem>("Time Clock").hasClockedIn = true;
        var farm = Build("Burger Farm Manager", g =>
        {
            var f = g.AddComponent<burgerFarmManager>();
            f.sandwichorderableItems = new List<string> { "Happys Deluxe", "Fantastic Fowl Sandwich", "Poppin Pork Sandwich" };
            Set(f, "shiftWall", new GameObject("Shift Wall"));
            Set(f, "signStatus", new[] { new GameObject("Closed Sign"), Hidden("Open Sign") });
            Set(f, "customerSpawnPositions", new[] { new GameObject("Customer Spawn") });
            f.waitingPositions = new[] { new GameObject("Wait 1") };
        }).GetComponent<burgerFarmManager>();
        Build("Special Tutorial", g => g.AddComponent<specialTutorialScript>());
        Host.Step();

        // The restaurant is closed at 6.9 s. At 7.1 s it is open, with the clock icon and "FINISH
        // YOUR SHIFT" shown. It has no customers until 10.1 s, when exactly one exists whose name
        // ends in "Customer(Clone)".
        Host.Seconds(6.9f);
        Assert.False(farm.isOpen);
        Host.Seconds(0.2f);
        Assert.True(farm.isOpen && Hud.clockIcon.activeSelf);
        Assert.Equal("FINISH YOUR SHIFT", GameObject.Find("Objective Text").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.Empty(farm.currentCustomers);
        Host.Seconds(3f);
        Assert.Single(farm.currentCustomers);
        Assert.True(farm.hasCustomer);
        Assert.EndsWith("Customer(Clone)", farm.currentCustomers[0].name);
        NoErrors();
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void ATutorialSignStaysOnlyOnTheFirstDayAndGoesSevenSecondsAfterBeingSeen(int day)
    {
        // The day is stored before the rig. On day 2 the sign is gone by 2.1 s and the test stops
        // there. On day 1 it stays, facing world +z.
        FileBasedPrefs.SetInt("CurrentDay", day);
        Player();
        var sign = Build("Tutorial Sign", g =>
        {
            g.transform.position = new Vector3(0f, 1f, 5f);
            g.AddComponent<Animator>();
            g.AddComponent<BoxCollider>();
            g.AddComponent<tut_script>().pop = AudioClip.Create("Pop", 500, 1, 1000, false);
        });
        Host.Seconds(2.1f);
        Assert.Equal(day == 1, sign != null);
        if (sign == null) return;
        Assert.Equal(new Vector3(0f, 0f, 1f), sign.transform.forward);

        // OnSeen fires "Go" and disables the collider at once. 7.1 s later the sign is destroyed
        // and its "Pop" clip has been played at a point.
        sign.GetComponent<tut_script>().OnSeen();
        Assert.Contains("Go", sign.GetComponent<Animator>().firedTriggers);
        Assert.False(sign.GetComponent<BoxCollider>().enabled);
        Host.Seconds(7.1f);
        Assert.True(sign == null);
        Assert.Contains(AudioSource.playedAtPoint, p => p.clip.name == "Pop");
    }
}
