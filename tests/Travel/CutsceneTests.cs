/*
 * Checks the story's scripted sequences one at a time. Each test builds the scripts with their
 * scene references set and steps once so they start. It then advances simulated time and checks
 * state on either side of each expected moment, such as 4.9 and 5.1 s for a scene load. Several
 * tests reset into another scene first, and a scene change counts as done when Active reports the
 * new name.
 */
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using Xunit;

// Cutscenes and the story's sequences, up to the endings.
public class CutsceneTests : TravelTest
{
    public CutsceneTests() : base("City") { }

    /// <summary>
    /// Returns the built root so a test can see it destroyed, and the id is the FileBasedPrefs key
    /// that the first test reads back as 1 after one step. The rig's state length sets how long the
    /// cutscene holds the player.
    /// </summary>
    static GameObject Cutscene(string id, float length)
    {
        return Build("Cutscene", g =>
        {
            g.AddComponent<cutsceneManagerScript>().cutsceneID = id;
            Child(g, "Rig").AddComponent<Animator>().SetState(0, "Play", length);
        });
    }

    [Fact]
    public void ACutscenePlaysOnceHoldingThePlayerForItsLength()
    {
        Player();
        var canvas = Pause.GetComponent<Canvas>();
        var listener = Cam.GetComponent<AudioListener>();
        var cutscene = Cutscene("cs_arrival", 3f);
        Host.Step();
        Assert.Equal(1, FileBasedPrefs.GetInt("cs_arrival"));
        Assert.False(canvas.enabled || listener.enabled);
        Host.Seconds(0.6f);
        Assert.True(playerFunctionHelper.instance.playerIsPaused);
        Assert.False(Pause.canPause || playerFunctionHelper.instance.canPause);

        // With a 3 s rig state, the fade-out canvas is up by 3.4 s while the cutscene still
        // exists. By 4.4 s the cutscene is gone and the canvas, listener and pausing are back, and
        // the player is unpaused by 4.6 s.
        Host.Seconds(2.8f);
        Assert.True(Exists("Fade Out Canvas(Clone)"));
        Assert.True(cutscene != null);
        Host.Seconds(1f);
        Assert.True(cutscene == null);
        Assert.True(canvas.enabled && listener.enabled && Pause.canPause);
        Host.Seconds(0.2f);
        Assert.False(playerFunctionHelper.instance.playerIsPaused);

        // A second cutscene with the same id is destroyed on its first step because its pref is
        // already 1, and it never pauses the player.
        var again = Cutscene("cs_arrival", 3f);
        Host.Step();
        Assert.True(again == null);
        Host.Seconds(0.6f);
        Assert.False(playerFunctionHelper.instance.playerIsPaused);
        NoErrors();
    }

    [Fact]
    public void TheCrashKeepsItsNoiseAndGoesToSurgeryFiveSecondsAfterTheWhiteLight()
    {
        crashScript crash = null;
        AudioSource noise = Sound("Crash Noise");
        GameObject white = Hidden("White Light");
        Build("Crash", g =>
        {
            crash = g.AddComponent<crashScript>();
            Set(crash, "crashNoise", noise);
            Set(crash, "whiteLight", white);
        });
        Host.Step();

        // The two calls run in the crash's order. The scene reaches Surgery between 4.9 and 5.1 s
        // after WhiteLight, and the noise outlives the load and keeps playing while the white
        // light goes with City.
        crash.CrashNoise();
        crash.WhiteLight();
        Assert.True(white.activeSelf);
        Host.Seconds(4.9f);
        Assert.Equal("City", Active);
        Host.Seconds(0.2f);
        Assert.Equal("Surgery", Active);
        Assert.True(noise != null && noise.isPlaying);
        Assert.True(white == null);
    }

    [Fact]
    public void SurgeryGoesIntoTheMindAndLoadsTheTutorialDream()
    {
        Host.Reset("Surgery");
        Managers().language = "English";
        var text = Subtitles();
        var cam = With<Camera>("Surgery Camera");
        var sfx = Sound("Flashback");
        Build("Surgery", g =>
        {
            var s = g.AddComponent<surgerySceneScript>();
            // Tutorial leads to First Dream Tutorial, which is active by 0.6 s. The flashback
            // sound and a field of view past 60 come by 0.35 s, and a loading screen shows by 0.45
            // s.
            s.sceneToGoTo = surgerySceneScript.Scenes.tutorial;
            Set(s, "cam", cam);
            Set(s, "flashbackSFX", sfx);
        });
        Host.Step();
        Assert.Equal("Surgery", FileBasedPrefs.GetString("lastScene"));
        Host.Seconds(0.15f);
        Assert.Equal("Line 0", text.text);
        Host.Seconds(0.2f);
        Assert.True(sfx.isPlaying);
        Assert.True(cam.fieldOfView > 60f);
        Host.Seconds(0.1f);
        Assert.True(Exists("Loading Screen(Clone)"));
        Host.Seconds(0.15f);
        Assert.Equal("First Dream Tutorial", Active);
    }

    [Fact]
    public void TheSurgeryFlashbackPlaysItsPartsAndWakesInTheCity()
    {
        Host.Reset("Flashback Surgery");
        Managers().language = "English";
        var text = Subtitles();
        // The listener starts at 0 and the scary music playing, so the test can see the flashback
        // raise the volume to 1 and Video stop the music.
        AudioListener.volume = 0f;
        GameObject[] parts = { Hidden("Part 2"), Hidden("Part 3"), Hidden("Part 4") };
        var video = Hidden("Video");
        AudioSource final = Sound("Final"), scary = Sound("Scary");
        surgeryFlashbackScript flashback = null;
        Build("Flashback", g =>
        {
            flashback = g.AddComponent<surgeryFlashbackScript>();
            Set(flashback, "part2", parts[0]);
            Set(flashback, "part3", parts[1]);
            Set(flashback, "part4", parts[2]);
            Set(flashback, "finalDialogue", final);
            Set(flashback, "transitionAudio", Sound("Transition"));
            Set(flashback, "scaryMusic", scary);
            Set(flashback, "video", video);
        });
        scary.Play();
        Host.Step();
        Assert.Equal((1f, CursorLockMode.Locked, false), (AudioListener.volume, Cursor.lockState, Cursor.visible));
        Assert.Equal("Line 0", text.text);

        // The scene steps are called directly in running order: each shows the next part and hides
        // the one before, Video shows the clip, and FinalScene leaves only part 4 shown.
        flashback.SecondScene();
        Assert.True(parts[0].activeSelf);
        flashback.ThirdScene();
        Assert.Equal((false, true), (parts[0].activeSelf, parts[1].activeSelf));
        flashback.Video();
        Assert.True(video.activeSelf && !scary.isPlaying);
        flashback.FinalScene();
        Assert.Equal(new[] { false, false, true }, parts.Select(p => p.activeSelf));
        flashback.PlayFinalDialogue();
        Assert.True(final.isPlaying);

        // ChangeScene shows a loading screen at once and reaches City between 2.9 and 3.1 s later.
        flashback.ChangeScene();
        Assert.True(Exists("Loading Screen(Clone)"));
        Host.Seconds(2.9f);
        Assert.Equal("Flashback Surgery", Active);
        Host.Seconds(0.2f);
        Assert.Equal("City", Active);
    }

    [Fact]
    public void TheCaveInFallsOnceAndFloodsTheSewer()
    {
        Host.Reset("Sewers");
        Player();
        GameObject explosion = Hidden("Explosion"), rubble = Hidden("Rubble");
        Animator water = null;
        AudioSource rush = null;
        Build("Flashback Manager", g =>
        {
            var m = g.AddComponent<flashbackSequenceSewerManager>();
            Set(m, "waterAnim", water = g.AddComponent<Animator>());
            Set(m, "floodSound", rush = Sound(g));
        });
        caveInScript cave = null;
        Build("Cave In", g =>
        {
            cave = g.AddComponent<caveInScript>();
            cave.flood = true;
            Set(cave, "explosion", explosion);
            Set(cave, "rubble", rubble);
        });
        Host.Step();

        // A collider that is not the player's does nothing. Only the player's entry sets off the
        // explosion, with the rubble and the flood sound following by 0.3 s.
        Enter(cave.gameObject, With<BoxCollider>("Rat"));
        Assert.False(explosion.activeSelf);
        Enter(cave);
        Assert.True(explosion.activeSelf);
        Assert.False(rubble.activeSelf);
        Host.Seconds(0.3f);
        Assert.True(rubble.activeSelf);
        Assert.True(rush.isPlaying);
        // A second entry and a direct Flood call still leave exactly one Flood trigger on the
        // water animator, so the flood fires once however it is reached.
        Enter(cave);
        flashbackSequenceSewerManager.instance.Flood();
        Host.Seconds(0.3f);
        Assert.Single(water.firedTriggers, t => t == "Flood");
        NoErrors();
    }

    [Fact]
    public void TheLaboratoryDecontaminatesOpensAndUnlocksEndlessMode()
    {
        Host.Reset("EndingLaboratory");
        AudioSource start = Sound("Start"), finish = Sound("Finish"), door = Sound("Door SFX"), hiss = Sound("Decontamination");
        var smoke = new[] { Particles("Smoke 1"), Particles("Smoke 2") };
        var doorAnim = With<Animator>("Lab Door");
        Build("Laboratory", g =>
        {
            var lab = g.AddComponent<laboratoryManager>();
            Set(lab, "decontam_start", start);
            Set(lab, "decontam_finish", finish);
            Set(lab, "doorSFX", door);
            Set(lab, "decontaminationSound", hiss);
            Set(lab, "decontam_smoke", smoke);
            Set(lab, "doorAnim", doorAnim);
        });
        Host.Step();
        // Decontamination starts between 3.9 and 4.1 s. The smoke and hiss follow by 6.1 s, the
        // finish sound by 16.1 s, and the door opens by 18.9 s.
        Host.Seconds(3.9f);
        Assert.False(Played(start) || smoke[0].isPlaying);
        Host.Seconds(0.2f);
        Assert.True(start.isPlaying);
        Host.Seconds(2f);
        Assert.True(smoke.All(p => p.isPlaying) && hiss.isPlaying);
        Host.Seconds(10f);
        Assert.True(finish.isPlaying);
        // BeatGame goes to PlayerPrefs, not FileBasedPrefs, and only once the door opens, so at
        // 16.1 s it is still 0.
        Assert.Equal(0, PlayerPrefs.GetInt("BeatGame", 0));
        Host.Seconds(2.8f);
        Assert.Contains("Open", doorAnim.firedTriggers);
        Assert.True(door.isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("BeatGame", 0));

        // The menu check runs with BeatGame already 1 from the sequence above. The menu gets an
        // EventSystem and a first-selection object before ENDLESSMODE shows the panel.
        new GameObject("EventSystem").AddComponent<EventSystem>();
        var menu = With<MainMenuScript>("Menu");
        menu.enabled = false;
        var panel = Hidden("Endless Panel");
        Set(menu, "endlessModePanel", panel);
        Set(menu, "endlessModeFirstSel", new GameObject("Burger Barn"));
        menu.ENDLESSMODE();
        Assert.True(panel.activeSelf);
    }

    [Fact]
    public void TheEndCutsceneTakesThePlayerAwayAndRollsTheCredits()
    {
        Player();
        AudioSource level = Sound("Level Music"), end = Sound("End Music"), change = Sound("Transform Sound"), scare = Sound("Jumpscare");
        level.Play();
        // The end music starts silent while the level music plays, so by 11.2 s the test can see
        // one fade down and the other up.
        end.volume = 0f;
        GameObject stuff = Hidden("Ending Stuff"), canvas = Hidden("Ending Canvas"), evil = Hidden("Evil Happy");
        var evilAnim = evil.AddComponent<Animator>();
        var rootAnim = With<Animator>("Happy Root");
        var hudGroup = Pause.gameObject.AddComponent<CanvasGroup>();
        endCutsceneTrigger trigger = null;
        Build("End Trigger", g =>
        {
            trigger = g.AddComponent<endCutsceneTrigger>();
            Set(trigger, "endingStuff", stuff);
            Set(trigger, "endingCanvas", canvas);
            Set(trigger, "cg", hudGroup);
            Set(trigger, "evilHappy", evil);
            Set(trigger, "happyRootAnim", rootAnim);
        });
        Host.Step();

        // Entering hides the HUD at once through its CanvasGroup. By 3.2 s the player body is
        // destroyed and pausing is off.
        Enter(trigger);
        Assert.Equal(0f, hudGroup.alpha);
        Assert.True(canvas.activeSelf);
        Host.Seconds(3.2f);
        Assert.True(Body == null);
        Assert.False(Pause.canPause);
        Assert.True(stuff.activeSelf && end.isPlaying);
        Host.Seconds(8f);
        Assert.True(evil.activeSelf);
        Assert.True(level.volume < 1f && end.volume > 0f);
        // The transform comes by 25.2 s, and the rush, run and jumpscare by 31.6 s, which also
        // stops the end music. The listener is fading by 35.6 s, and End Credits loads between
        // 39.5 and 39.7 s.
        Host.Seconds(14f);
        Assert.Contains("Transform", evilAnim.firedTriggers);
        Assert.True(change.isPlaying);
        Host.Seconds(6.4f);
        Assert.Contains("Rush", rootAnim.firedTriggers);
        Assert.Contains("Run", evilAnim.firedTriggers);
        Assert.True(scare.isPlaying && !end.isPlaying);
        Host.Seconds(4f);
        Assert.True(AudioListener.volume < 1f);
        Host.Seconds(3.9f);
        Assert.Equal("City", Active);
        Host.Seconds(0.2f);
        Assert.Equal("End Credits", Active);
        NoErrors();
    }

    [Fact]
    public void TheEndingVisitsTheFarmThenShowsTheEndScreenAndAKeyOpensTheStore()
    {
        Player();
        new GameObject("Achievements").AddComponent<achievementManager>();
        // Places a spawn point whenever BurgerFarm loads, so the test can see the player land
        // there and the point vanish when the farm unloads.
        Host.SceneContents = scene =>
        {
            if (scene.name == "BurgerFarm") new GameObject("FARM SPAWN").transform.position = new Vector3(100f, 0f, 100f);
        };
        GameObject glitch = Hidden("Glitch"), evil = new GameObject("Evil Happy"), endCanvas = Hidden("End Canvas"), city = new GameObject("City Block");
        AudioSource start = Sound("Ending Start"), finish = Sound("Ending Finish");
        GameObject[] spots = { new GameObject("Tele 1"), new GameObject("Tele 2") };
        spots[0].transform.position = new Vector3(10f, 0f, 0f);
        spots[1].transform.position = new Vector3(20f, 0f, 0f);
        // The body starts at (1, 0, 1), which is where the test expects it back after the farm;
        // the evil object starts active, so its being off after entry shows the trigger hid it.
        Body.transform.position = new Vector3(1f, 0f, 1f);
        endingTrigger ending = null;
        AudioReverbFilter reverb = null;
        Build("Ending Trigger", g =>
        {
            ending = g.AddComponent<endingTrigger>();
            Set(ending, "glitch", glitch);
            Set(ending, "evilHappy", evil);
            Set(ending, "start", start);
            Set(ending, "finish", finish);
            Set(ending, "endCanvas", endCanvas);
            Set(ending, "reverb", reverb = g.AddComponent<AudioReverbFilter>());
            Set(ending, "highpass", g.AddComponent<AudioHighPassFilter>());
            Set(ending, "city", city);
            Set(ending, "teleSpots", spots);
        });
        Host.Step();

        Enter(ending);
        Assert.True(glitch.activeSelf && start.isPlaying);
        Assert.False(evil.activeSelf);
        Host.Seconds(15.1f);
        // The player reaches the first spot by 15.1 s and the second by 20.1 s. By 26.1 s it is at
        // the farm spawn, with BurgerFarm loaded, City still the active scene and the city block
        // hidden.
        Assert.Equal(spots[0].transform.position, Body.transform.position);
        Host.Seconds(5f);
        Assert.Equal(spots[1].transform.position, Body.transform.position);
        Host.Seconds(6f);
        Assert.Equal(new Vector3(100f, 0f, 100f), Body.transform.position);
        Assert.True(UnityEngine.SceneManagement.SceneManager.GetSceneByName("BurgerFarm").isLoaded);
        Assert.Equal("City", Active);
        Assert.False(city.activeSelf);
        Host.Seconds(5f);
        // By 31.1 s the farm spawn is gone, and by 32.1 s the city block is back with the body at
        // its saved position.
        Assert.False(Exists("FARM SPAWN"));
        Host.Seconds(1f);
        Assert.True(city.activeSelf);
        Assert.Equal(new Vector3(1f, 0f, 1f), Body.transform.position);

        Host.Seconds(16f);
        Assert.True(finish.isPlaying);
        Assert.False(endCanvas.activeSelf);
        // The end screen appears between 48.1 and 50.1 s. It pauses the player, frees the cursor,
        // turns off the reverb and writes both completion prefs.
        Host.Seconds(2f);
        Assert.True(endCanvas.activeSelf);
        Assert.False(reverb.enabled);
        Assert.True(playerFunctionHelper.instance.playerIsPaused);
        Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));
        Assert.Equal((1, 1), (FileBasedPrefs.GetInt("A_BeatenGame"), FileBasedPrefs.GetInt("cd0")));
        // A press right away opens nothing. After 2 more seconds the same key opens exactly one
        // store page and requests quitting.
        Host.Press(KeyCode.Space);
        Assert.Empty(Host.OpenedUrls);
        Host.Seconds(2f);
        Host.Press(KeyCode.Space);
        Assert.Contains("store.steampowered.com/app/1433340", Assert.Single(Host.OpenedUrls));
        Assert.True(Host.QuitRequested);
        NoErrors();
    }
}
