/*
 * Checks that one-time world events fire once, save their key in FileBasedPrefs, and then remove
 * themselves in Start on a later run. The events are a popup hint, an area flag, a cutscene, a
 * horror cue, breaking stairs, a talk, the warehouse crash and the museum fireworks. Each test
 * calls Scene first, so the managers, player and popup exist and the save has been read. It then
 * builds a trigger with a small factory, steps the host so Start runs, and drives the trigger with
 * Enter or by letting time pass. The same factories are called again after Reload, so the second
 * copy starts from the same setup as the first.
 */
using System.Linq;
using Michsky.UI.ModernUIPack;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// One-shot world state happens once, is saved, and is restored by Start after a reload.
public class OneShotTests : ProgressTest
{
    /// <summary>
    /// Sets both the main key and the optional key, so one showing can be checked to write each of
    /// them. The titles and texts in both languages are what the Theory rows expect to see in the
    /// popup.
    /// </summary>
    static oneTimePopupTrigger Hint() => Build("Hint Trigger", go =>
    {
        var hint = go.AddComponent<oneTimePopupTrigger>();
        (hint.playerpref, hint.optionalPlayerPref) = ("hint_fryer", "fryer_seen");
        (hint.engTitle, hint.english, hint.spanTitle, hint.spanish) = ("Fryer", "Mind the oil", "Freidora", "Cuidado con el aceite");
    }).GetComponent<oneTimePopupTrigger>();

    /// <summary>
    /// Each row gives the language set on progressManager before the trigger is built, and the
    /// title and text the popup must then show.
    /// </summary>
    [Theory]
    [InlineData("English", "Fryer", "Mind the oil")]
    [InlineData("Spanish", "Freidora", "Cuidado con el aceite")]
    public void AOneTimePopupShowsOnceEver(string language, string title, string text)
    {
        Scene();
        progressManager.instance.language = language;
        oneTimePopupTrigger hint = Hint();
        // One step lets the trigger's Start run while hint_fryer is still unset, so the trigger
        // stays in the scene to be entered.
        Host.Step();

        Enter(hint);
        Host.Step();

        // Shown gives the popup's title, text and open flag as one tuple, so one assert covers
        // both the language choice and the popup opening.
        Assert.Equal((title, text, true), Shown(popup));
        Assert.Equal((1, 1), (FileBasedPrefs.GetInt("hint_fryer"), FileBasedPrefs.GetInt("fryer_seen")));
        // Unity's overloaded == reports a destroyed component as null, so this checks that the
        // trigger removed itself after firing.
        Assert.True(hint == null);
        // Reload resets the host and calls Scene again, so the keys written above are read back
        // before the second trigger is built.
        Reload("City");
        hint = Hint();
        Host.Step();
        // With hint_fryer already 1, the new trigger is gone after its first step without ever
        // being entered.
        Assert.True(hint == null);
    }

    [Fact]
    public void APlayerprefCollectionTriggerSavesWhenThePlayerEnters()
    {
        Scene();
        var trigger = new GameObject("Area").AddComponent<playerprefcollectionscript>();
        trigger.playerpref = "saw_sewer";

        // A collider on an object named Rat is not the player, so saw_sewer must stay 0. The
        // second Enter passes no collider and falls back to the Main Character's.
        Enter(trigger, new GameObject("Rat").AddComponent<BoxCollider>());
        Assert.Equal(0, FileBasedPrefs.GetInt("saw_sewer"));
        Enter(trigger);
        Assert.Equal(1, FileBasedPrefs.GetInt("saw_sewer"));
    }

    static cutsceneManagerScript Cutscene() => Build("Cutscene", go =>
    {
        go.AddComponent<cutsceneManagerScript>().cutsceneID = "intro_cut";
        var actors = new GameObject("Actors");
        actors.transform.SetParent(go.transform);
        // The child Animator is given an Intro state for the cutscene to play. The waits of 0.5 s
        // and a further 4.4 s in the test fall before and after it.
        actors.AddComponent<Animator>().SetState(0, "Intro", 3f);
    }).GetComponent<cutsceneManagerScript>();

    [Fact]
    public void ACutscenePlaysOnceWithTheHudAndPlayerHeld()
    {
        Scene();
        cutsceneManagerScript cutscene = Cutscene();
        Canvas hud = GameObject.Find("PlayerCanvas").GetComponent<Canvas>();
        // A single step is enough to start the cutscene: intro_cut is saved and the HUD canvas
        // disabled before any time passes.
        Host.Step();

        Assert.Equal(1, FileBasedPrefs.GetInt("intro_cut"));
        Assert.False(hud.enabled);
        // Half a second in, the player is expected to be held by playerFunctionHelper.
        Host.Seconds(0.5f);
        Assert.True(playerFunctionHelper.instance.playerIsPaused);
        // After 4.9 s in total the cutscene object is gone, and the HUD canvas and the camera's
        // AudioListener are enabled again.
        Host.Seconds(4.4f);
        Assert.True(cutscene == null);
        Assert.True(hud.enabled);
        Assert.True(GameObject.Find("Camera").GetComponent<AudioListener>().enabled);
        Reload("City");
        cutscene = Cutscene();
        Host.Step();
        // On the reload the saved intro_cut makes the new cutscene remove itself at once, so the
        // freshly built HUD canvas is never disabled.
        Assert.True(cutscene == null);
        Assert.True(GameObject.Find("PlayerCanvas").GetComponent<Canvas>().enabled);
    }

    /// <summary>
    /// Only the key is set on the trigger; the sound comes through the HUD, which the test wires up
    /// before building the cue.
    /// </summary>
    static horrorCueTrigger Cue() => Build("Cue", go => go.AddComponent<horrorCueTrigger>().playerPrefID = "cue_hall").GetComponent<horrorCueTrigger>();

    [Fact]
    public void AHorrorCuePlaysOnceEver()
    {
        Scene();
        // The cue plays through playerHudScript's horrorSource, so the HUD is given an AudioSource
        // and one clip before the trigger can fire.
        AudioSource source = playerHudScript.instance.gameObject.AddComponent<AudioSource>();
        Set(playerHudScript.instance, "horrorSource", source);
        Set(playerHudScript.instance, "horrorCues", new[] { Clip() });
        horrorCueTrigger cue = Cue();
        Host.Step();

        // There is no step after Enter, so the cue must start playing and save cue_hall within the
        // trigger call itself.
        Enter(cue);

        Assert.True(source.isPlaying);
        Assert.Equal(1, FileBasedPrefs.GetInt("cue_hall"));
        Reload("City");
        cue = Cue();
        Host.Step();
        Assert.True(cue == null);
    }

    /// <summary>
    /// Returns the trigger and hands back the intact and broken stairs through out parameters, so
    /// callers can see which one is active. The broken stairs start inactive.
    /// </summary>
    static stairBreakTrigger Stairs(out GameObject stairs, out GameObject broken)
    {
        GameObject whole = new GameObject("Stairs"), rubble = new GameObject("Broken Stairs");
        rubble.SetActive(false);
        (stairs, broken) = (whole, rubble);
        return Build("Stair Trigger", go =>
        {
            var trigger = go.AddComponent<stairBreakTrigger>();
            trigger.playerpref = "stairs_broke";
            Set(trigger, "stairs", whole);
            Set(trigger, "brokenStairs", rubble);
            // The break sound and the smoke sit on the trigger's own object with playOnAwake off.
            // isPlaying after Enter can then only come from the trigger.
            Set(trigger, "breakSound", go.AddComponent<AudioSource>());
            (go.GetComponent<AudioSource>().clip, go.GetComponent<AudioSource>().playOnAwake) = (Clip(), false);
            Set(trigger, "smoke", new[] { go.AddComponent<ParticleSystem>() });
            go.GetComponent<ParticleSystem>().playOnAwake = false;
        }).GetComponent<stairBreakTrigger>();
    }

    [Fact]
    public void StairsBreakOnceAndStayBroken()
    {
        Scene();
        stairBreakTrigger trigger = Stairs(out GameObject stairs, out GameObject broken);
        Host.Step();
        ParticleSystem smoke = trigger.GetComponent<ParticleSystem>();
        AudioSource sound = trigger.GetComponent<AudioSource>();

        Enter(trigger);

        Assert.Equal((false, true), (stairs.activeSelf, broken.activeSelf));
        Assert.True(sound.isPlaying && smoke.isPlaying);
        Assert.Equal(1, FileBasedPrefs.GetInt("stairs_broke"));
        Reload("City");
        // Both stair objects and the trigger are built afresh, so the asserts below show Start
        // restoring the broken state from stairs_broke.
        trigger = Stairs(out stairs, out broken);
        Host.Step();
        Assert.Equal((false, true), (stairs.activeSelf, broken.activeSelf));
        Assert.True(trigger == null);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void StartPutsTheWorldInTheSavedState(bool later)
    {
        // With later=true the save already holds the progress keys and day 4; with later=false the
        // save is left empty.
        if (later)
        {
            foreach (string key in new[] { "rec2", "scare1", "Sewers", "talk1", "defeatcharlie" }) FileBasedPrefs.SetInt(key, 1);
            FileBasedPrefs.SetInt("CurrentDay", 4);
        }
        Scene();
        var items = new GameObject("Starter Fries");
        // The spawner is given the starter fries as its items, so they sit first in world.
        new GameObject("Spawner").AddComponent<oneTimeItemSpawn>();
        Set(Object.FindObjectOfType<oneTimeItemSpawn>(), "itemsToSpawn", new[] { items });
        // Each entry pairs an object with whether it should remain in a later run. With an empty
        // save, the opposite set is expected to remain.
        var world = new (GameObject go, bool shownLater)[]
        {
            (items, false),
            (new GameObject("Poster").AddComponent<recipePosterScript>().gameObject, true),
            (new GameObject("Dirt Pile").AddComponent<dirtPileScript>().gameObject, true),
            (new GameObject("Hotdog Machine").AddComponent<hotdogMachineCheckScript>().gameObject, true),
            (new GameObject("Roadblocks").AddComponent<day1roadblocks>().gameObject, false),
            (new GameObject("Scare").AddComponent<museumScareEvent>().gameObject, false),
            (new GameObject("Trash").AddComponent<deleteTrashMeshScript>().gameObject, false),
            (new GameObject("End Hint").AddComponent<endGameHintTextScript>().gameObject, true),
            (Build("Talk", go => { go.AddComponent<AudioSource>(); go.AddComponent<talvebexTriggerScript>().occuranceID = "talk1"; }), false),
        };
        // Both keys are set before the Step, so Start reads them; rec2 and scare1 match keys saved
        // above when later is true.
        world[1].go.GetComponent<recipePosterScript>().playerpref = "rec2";
        world[5].go.GetComponent<museumScareEvent>().playerpref = "scare1";

        Host.Step();

        // Destroyed objects compare equal to null, so the second sequence lists what Start kept,
        // and it must match shownLater == later entry by entry. For example, with later=false the
        // poster (shownLater true) must be gone and the roadblocks (false) kept.
        Assert.Equal(world.Select(w => w.shownLater == later), world.Select(w => w.go != null));
    }

    /// <summary>
    /// Marks the talk as happening once and once ever under talk1. playOnAwake is off, so isPlaying
    /// can only mean the trigger started the clip.
    /// </summary>
    static talvebexTriggerScript Talk() => Build("Talk", go =>
    {
        go.AddComponent<AudioSource>().playOnAwake = false;
        var talk = go.AddComponent<talvebexTriggerScript>();
        (talk.occuranceID, talk.onlyHappensOnce, talk.onlyHappensOnceEver) = ("talk1", true, true);
        Set(talk, "clip", Clip());
    }).GetComponent<talvebexTriggerScript>();

    [Fact]
    public void ATalkPlaysOnceEver()
    {
        Scene();
        talvebexTriggerScript talk = Talk();
        Host.Step();

        Enter(talk);

        // Entering both starts the clip and saves talk1 as 1, with no step in between.
        Assert.True(talk.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, FileBasedPrefs.GetInt("talk1"));
    }

    /// <summary>
    /// Builds the crash area and returns its scene pieces plus the crash sound and smoke, so every
    /// state can be asserted. The post-crash scene starts hidden, and Clip(5) gives a 5 s crash
    /// clip.
    /// </summary>
    static (GameObject pre, GameObject post, GameObject fence, AudioSource crash, ParticleSystem smoke) Warehouse()
    {
        GameObject pre = new GameObject("Intact Wall"), post = new GameObject("Crashed Truck"), fence = new GameObject("Fence");
        post.SetActive(false);
        GameObject area = Build("Warehouse Area", go =>
        {
            go.AddComponent<Animator>();
            var script = go.AddComponent<warehouseAreaScript>();
            Set(script, "preCrashScene", new[] { pre });
            Set(script, "postCrashScene", new[] { post });
            Set(script, "FenceBlocker", fence);
            Set(script, "crash", go.AddComponent<AudioSource>());
            Set(script, "smoke", go.AddComponent<ParticleSystem>());
            go.GetComponent<ParticleSystem>().playOnAwake = false;
            (go.GetComponent<AudioSource>().clip, go.GetComponent<AudioSource>().playOnAwake) = (Clip(5), false);
        });
        return (pre, post, fence, area.GetComponent<AudioSource>(), area.GetComponent<ParticleSystem>());
    }

    /// <summary>
    /// Day 1 never crashes. Day 2 with no earlier crash crashes and is heard. Day 2 with hascrashed
    /// already 1 shows the crashed scene silently.
    /// </summary>
    [Theory]
    [InlineData(1, 0, false, false)]
    [InlineData(2, 0, true, true)]
    [InlineData(2, 1, true, false)]
    public void TheWarehouseCrashHappensOnceFromDayTwo(int day, int crashedBefore, bool crashed, bool heard)
    {
        FileBasedPrefs.SetInt("CurrentDay", day);
        FileBasedPrefs.SetInt("hascrashed", crashedBefore);
        Scene();
        var area = Warehouse();

        // A quarter second is enough for the crash, or its restored state, to be applied and for
        // hascrashed to be saved.
        Host.Seconds(0.25f);

        // The wall and the fence are active exactly when no crash is shown, and the truck exactly
        // when one is.
        Assert.Equal((!crashed, crashed, !crashed), (area.pre.activeSelf, area.post.activeSelf, area.fence.activeSelf));
        Assert.Equal(heard, area.crash.isPlaying);
        Assert.Equal(crashed ? 1 : 0, FileBasedPrefs.GetInt("hascrashed"));
        // The smoke is checked at 3.05 s in total and must be running only when the crash was
        // heard on this run.
        Host.Seconds(2.8f);
        Assert.Equal(heard, area.smoke.isPlaying);
    }

    [Theory]
    [InlineData(5, 0, true, false)]
    [InlineData(5, 1, false, false)]
    [InlineData(4, 0, false, true)]
    public void MuseumFireworksFireOnceAfterPetey(int day, int happened, bool fireworks, bool fence)
    {
        FileBasedPrefs.SetInt("CurrentDay", day);
        // Petey is defeated in every row, so only the day and the fireworks flag decide the
        // outcome.
        FileBasedPrefs.SetInt("defeatpetey", 1);
        FileBasedPrefs.SetInt("fireworkshappened", happened);
        Scene();
        GameObject show = new GameObject("Fireworks"), gate = new GameObject("Fence");
        show.SetActive(false);
        Build("Museum Manager", go =>
        {
            var museum = go.AddComponent<museumManagerScript>();
            Set(museum, "fireworks", show);
            Set(museum, "fence", gate);
        });

        Host.Step();

        Assert.Equal((fireworks, fence), (show.activeSelf, gate.activeSelf));
        // SaveData writes the manager's state, so fireworkshappened is 1 from day 5 on, including
        // the row where it was already 1; on day 4 it stays 0.
        progressManager.instance.SaveData();
        Assert.Equal(day >= 5 ? 1 : 0, FileBasedPrefs.GetInt("fireworkshappened"));
    }
}
