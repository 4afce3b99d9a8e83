/*
 * Exercises story set pieces in "City", or in a scene chosen by Host.Reset. Each is built on bare
 * GameObjects whose parts are handed over by member name through Set inside Build. They are fired
 * through Enter, Interact or a direct call. Most one-shot checks enter a trigger twice and expect
 * a single animator trigger, a single played clip or a destroyed trigger. Timed stages are placed
 * with one wait just before and one just after each expected moment, so the seconds in the asserts
 * are the schedule to within about 0.2 s.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.StandIn;
using Xunit;

// The story's one-shot triggers and sequences.
public class StoryTests : TravelTest
{
    public StoryTests() : base("City") { }

    [Fact]
    public void TheElevatorFallsOnceAndTheCrashEndsTheFall()
    {
        Player();
        var anim = With<Animator>("Elevator");
        AudioSource fall = Sound("Fall"), snap = Sound("Cable Snap"), crash = Sound("Crash");
        var sparks = new[] { Particles("Sparks") };
        var smoke = Particles("Smoke");
        var kill = Hidden("Kill Trigger");
        elevatorFallScript trigger = null;
        elevatorSoundControl control = null;
        Build("Elevator Trigger", g =>
        {
            trigger = g.AddComponent<elevatorFallScript>();
            Set(trigger, "anim", anim);
            Set(trigger, "fallSound", fall);
            Set(trigger, "fallBreakSound", snap);
            Set(trigger, "sparks", sparks);
            Set(trigger, "killTrigger", kill);
            control = g.AddComponent<elevatorSoundControl>();
            Set(control, "crashSound", crash);
            Set(control, "smoke", smoke);
            Set(control, "fallingSound", fall);
            Set(control, "sparks", sparks);
            Set(control, "killTrigger", kill);
        });
        Host.Step();

        // Two entries must fire the Animator "Fall" trigger once only. The fall sound, cable snap,
        // sparks and kill trigger all start together.
        Enter(trigger);
        Enter(trigger);
        Assert.Single(anim.firedTriggers, t => t == "Fall");
        Assert.True(fall.isPlaying && snap.isPlaying && sparks[0].isPlaying && kill.activeSelf);
        // Crash() is called directly on the sound control, which holds the same fall sound, sparks
        // and kill trigger as the fall script. Afterwards the crash sound and smoke play and those
        // three are off.
        control.Crash();
        Assert.True(crash.isPlaying && smoke.isPlaying);
        Assert.False(fall.isPlaying || sparks[0].isPlaying || kill.activeSelf);
    }

    [Fact]
    public void TheBentDoorGivesWayInThreeStagesAndThrowsTheLab()
    {
        Player();
        // Door 0 starts visible and doors 1 and 2 hidden. Each stage hides the current door and
        // shows the next.
        GameObject[] doors = { new GameObject("Door 0"), Hidden("Door 1"), Hidden("Door 2") };
        // Impact's clip lasts 1 s instead of the 60 s default, and the test expects it to be
        // played twice, 0.2 s apart.
        AudioSource escape = Sound("Escape"), impact = Sound("Impact", 1f), smash = Sound("Smash");
        ParticleSystem smoke = Particles("Smoke"), bigSmoke = Particles("Big Smoke");
        var lab = With<Rigidbody>("Lab");
        bentDoorScript door = null;
        Build("Bent Door", g =>
        {
            door = g.AddComponent<bentDoorScript>();
            Set(door, "escape", escape);
            Set(door, "bentDoors", doors);
            Set(door, "labRb", lab);
            Set(door, "smashSound", smash);
            Set(door, "smoke", smoke);
            Set(door, "bigSmoke", bigSmoke);
            Set(door, "individualMetalImpact", impact);
        });
        Host.Step();

        Enter(door);
        Enter(door);
        Assert.Single(escape.played);
        // Schedule after the first entry: at 13.0 s door 0 is still up. At 13.2 s door 1 is shown
        // with smoke. At 17.8 s there is one impact and at 18.0 s two. At 30.0 s door 2 is shown
        // with big smoke and smash, and the lab's velocity is (1000, 0, 1000).
        Host.Seconds(13f);
        Assert.True(doors[0].activeSelf);
        Host.Seconds(0.2f);
        Assert.Equal((false, true), (doors[0].activeSelf, doors[1].activeSelf));
        Assert.True(smoke.isPlaying);
        Host.Seconds(4.6f);
        Assert.Single(impact.played);
        Host.Seconds(0.2f);
        Assert.Equal(2, impact.played.Count);
        Host.Seconds(12f);
        Assert.Equal((false, true), (doors[1].activeSelf, doors[2].activeSelf));
        Assert.True(bigSmoke.isPlaying && smash.isPlaying);
        Assert.Equal(new Vector3(1000f, 0f, 1000f), lab.velocity);
    }

    [Fact]
    public void TheGuardWalksUpSpeaksAndTakesThePlayerToTheFlashback()
    {
        Host.Reset("Drivethrough");
        Player();
        var mark = new GameObject("Guard Mark");
        mark.transform.position = new Vector3(5f, 0f, 0f);
        AudioSource line = Sound("Guard Line");
        secGuardAIBurgerBarn guard = null;
        Build("Security Guard", g =>
        {
            guard = g.AddComponent<secGuardAIBurgerBarn>();
            g.AddComponent<Animator>();
            g.AddComponent<NavMeshAgent>();
            Set(guard, "pos", mark);
            Set(guard, "clip1", line);
            Set(guard, "clip2", Sound("Guard Line 2"));
        });
        var trigger = Build("Guard Trigger", g => Set(g.AddComponent<guardTrigger>(), "sec", guard));
        Host.Step();

        // The trigger holds the guard as "sec", and the player's entry turns pausing off at once.
        Enter(trigger, PlayerCollider);
        Assert.False(Pause.canPause);
        // Schedule: at 0.5 s the guard is walking toward the mark at (5, 0, 0). At 2.0 s it has
        // stopped and is speaking, with hasTalked set. At 5.8 s lastScene "Sewers" is saved and
        // the loading screen is up. At 8.9 s the volume is below 1. At 11.6 s the scene is still
        // Drivethrough, and at 11.8 s "Flashback Surgery" is active.
        Host.Seconds(0.5f);
        Assert.True(guard.GetComponent<Animator>().GetBool("Walk"));
        Host.Seconds(1.5f);
        Assert.True(line.isPlaying && guard.hasTalked);
        Assert.False(guard.GetComponent<Animator>().GetBool("Walk"));
        Host.Seconds(3.8f);
        Assert.Equal("Sewers", FileBasedPrefs.GetString("lastScene"));
        Assert.True(Exists("Loading Screen(Clone)"));
        Host.Seconds(3.1f);
        Assert.True(AudioListener.volume < 1f);
        Host.Seconds(2.7f);
        Assert.Equal("Drivethrough", Active);
        Host.Seconds(0.2f);
        Assert.Equal("Flashback Surgery", Active);
    }

    [Theory]
    [InlineData("English", "Is your closet talking?", "Where is that noise coming from? Go investigate!")]
    [InlineData("Spanish", "Armario parlante", "¿De dónde sale ese sonido? ¡Ve a investigar!")]
    public void TheClosetTriggerStartsIBlakesIntroOnce(string language, string title, string text)
    {
        Host.Reset("Apartment");
        Player(language);
        var subtitle = Subtitles();
        AudioSource voice = null;
        Build("iBlake", g =>
        {
            var blake = g.AddComponent<iBlakeScript>();
            Set(blake, "iBlakeAudioSource", voice = Sound(g));
            // The two lines are a 60 s "Intro" clip (60000 samples at 1000 Hz) followed by the
            // clip Sound(g) gave the source.
            Set(blake, "iBlakeLines", new[] { AudioClip.Create("Intro", 60000, 1, 1000, false), voice.clip });
        });
        var trigger = With<iblaketrig>("iBlake Trigger");
        Host.Step();

        Enter(trigger.gameObject, With<BoxCollider>("Box"));
        Assert.False(Shown(Note).open);
        Enter(trigger);
        Assert.Equal((title, text, true), Shown(Note));
        Assert.True(voice.isPlaying);
        Assert.Equal(1, FileBasedPrefs.GetInt("iBlakeIntro"));
        Host.Step();
        Assert.True(trigger == null);
        Assert.Equal("Line 2", subtitle.text);
    }

    [Fact]
    public void SammyWakesOnceAndChasesThePlayer()
    {
        Host.Reset("Sewers");
        Player();
        var sammy = new GameObject("Sammy");
        // Sammy starts 20 units along z from the player at the origin. Chase music must be played
        // once despite two entries.
        sammy.transform.position = new Vector3(0f, 0f, 20f);
        AudioSource chase = Sound("Chase Music");
        var explosion = Hidden("Explosion");
        caveSceneScript cave = null;
        Build("Cave Scene", g =>
        {
            cave = g.AddComponent<caveSceneScript>();
            Set(cave, "sammy", sammy);
            Set(cave, "chasemusic", chase);
            Set(cave, "roar", Sound("Roar"));
            Set(cave, "explosion", explosion);
            Set(cave, "roarSource", Sound("Roars"));
            Set(cave, "roars", new[] { AudioClip.Create("Roar", 2000, 1, 1000, false) });
        });
        var trigger = With<sammyTrigger>("Sammy Trigger");
        Host.Step();

        Enter(trigger);
        Enter(trigger);
        Assert.True(cave.awake && explosion.activeSelf);
        Assert.Single(chase.played);
        Host.Seconds(1f);
        // After 1 s, z between 15 and 17 means Sammy has moved 3 to 5 units toward the player.
        Assert.InRange(sammy.transform.position.z, 15f, 17f);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void VicsHintPlaysOnceUnlessThePipesAreDone(bool pipesDone)
    {
        Host.Reset("OoB_3");
        Player();
        var subtitle = Subtitles();
        // The manager is disabled, but it is still reached through oob3Manager.instance, where
        // pipesFinished is set directly.
        With<oob3Manager>("OOB3 Manager").enabled = false;
        oob3Manager.instance.pipesFinished = pipesDone;
        AudioSource vic = null;
        var trigger = Build("Vic Trigger", g =>
        {
            var v = g.AddComponent<vicSingleTriggerScript>();
            v.subtitleCardIndex = 1;
            vic = Child(g, "Vic").AddComponent<AudioSource>();
            vic.playOnAwake = false;
            Set(v, "vicHintClip", AudioClip.Create("Hint", 5000, 1, 1000, false));
        });
        Host.Step();

        Enter(trigger, PlayerCollider);
        Host.Step();
        Assert.Equal(pipesDone, trigger != null);
        Assert.Equal(!pipesDone, vic.isPlaying);
        Assert.Equal(pipesDone ? "" : "Line 1", subtitle.text);
    }

    [Fact]
    public void TheSewerHappyBurstsOutAtTheFirstTriggerAndVanishesAtTheEnd()
    {
        Host.Reset("Sewers");
        Player();
        // The hidden Sewer Happy, with its collider, is shared by all three triggers. The triggers
        // differ only in endTrigger and in the explosion each one owns.
        var happy = Hidden("Sewer Happy");
        happy.AddComponent<BoxCollider>();
        GameObject blast = Hidden("Explosion"), blast2 = Hidden("Explosion 2");
        happySewerTriggerScript Trigger(string name, bool end, GameObject explosion) => Build(name, g =>
        {
            var t = g.AddComponent<happySewerTriggerScript>();
            t.endTrigger = end;
            Set(t, "sewerHappy", happy);
            Set(t, "explosion", explosion);
        }).GetComponent<happySewerTriggerScript>();
        var first = Trigger("Happy Trigger", false, blast);
        var end = Trigger("End Trigger", true, blast2);
        var missed = Trigger("Missed Trigger", false, Hidden("Explosion 3"));
        Host.Step();

        // The player at the first trigger shows its blast and the happy. The player at the end
        // trigger destroys the happy within a step and shows the second blast.
        Enter(first);
        Assert.True(blast.activeSelf && happy.activeSelf);
        Enter(first.gameObject, happy.GetComponent<Collider>());
        Enter(end);
        Host.Step();
        Assert.True(happy == null);
        Assert.True(blast2.activeSelf);

        // A fresh "Sewer Happy" made the target of a non-end trigger, and entering it with its own
        // collider, is destroyed within one step.
        var ghost = new GameObject("Sewer Happy");
        Set(missed, "sewerHappy", ghost);
        Enter(missed.gameObject, ghost.AddComponent<BoxCollider>());
        Host.Step();
        Assert.True(ghost == null);
    }

    [Theory]
    [InlineData(0, true)]
    [InlineData(2, false)]
    public void OrientationDaySwitchesTheKitchenAndPlaygroundLights(int day, bool toggled)
    {
        Host.Reset("BurgerFarm");
        Player();
        // Day 0 turns both switches on between 1.4 s and 1.6 s. Day 2 leaves them off. The kitchen
        // is off at 1.4 s in both cases.
        Progress.currentDay = day;
        lightSwitchScript Switch(string name) => Build(name, g =>
        {
            g.AddComponent<Animator>();
            Sound(g);
            g.AddComponent<lightSwitchScript>();
        }).GetComponent<lightSwitchScript>();
        lightSwitchScript kitchen = Switch("Kitchen Switch"), playground = Switch("Playground Switch");
        Build("Orientation", g =>
        {
            var o = g.AddComponent<orientationDayManager>();
            Set(o, "kitchenLights", kitchen);
            Set(o, "playgroundLights", playground);
        });
        Host.Seconds(1.4f);
        Assert.False(kitchen.lightsEnabled);
        Host.Seconds(0.2f);
        Assert.Equal((toggled, toggled), (kitchen.lightsEnabled, playground.lightsEnabled));
    }

    [Fact]
    public void TheSpecialSubtitleShowsAfterItsDelay()
    {
        // No rig is built here; Managers() is enough, and it must come before Subtitles, which
        // reads the language from progressManager.instance.
        Managers().language = "English";
        var subtitle = Subtitles();
        var sub = With<specialSubScript>("Special Sub");
        sub.subdelay();
        Host.Seconds(1.3f);
        Assert.Equal("", subtitle.text);
        Host.Seconds(0.2f);
        Assert.Equal("Line 0", subtitle.text);
    }
}
