/*
 * Exercises the scare director and the one-shot scares placed around the levels. Scene builds
 * progress for a given day, the farm, the HUD and the player, the director with a Whispers audio
 * child, and a spawn marker at z = 30. Scare<T> places a scare with a box collider at a chosen
 * distance along z. The director tests seed the random generator and call ScareSearch repeatedly,
 * then count played clips, spawned clones and hasHappened flags. The trigger tests enter each
 * trigger twice to show it fires only once.
 */
using System.Linq;
using Kalagaan.POFX;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The scare director, its scares and the one-shot scares of the levels.
public class ScareTests : CreatureTest
{
    playerHudScript hud;
    GameObject player;
    scareManagerScript director;
    AudioSource whisper;

    void Scene(int day = 0)
    {
        Progress(day: day);
        Farm();
        hud = Hud();
        player = Player();
        director = Spawn<scareManagerScript>("Scare Manager", Vector3.zero);
        // The whisper source is a child of the director, which plays it on searches that start no
        // scare.
        whisper = (AudioSource)Add(new GameObject("Whispers"), typeof(AudioSource));
        whisper.transform.SetParent(director.transform);
        new GameObject("Explosive Guy Spawn").transform.position = new Vector3(0, 0, 30);
    }

    /// <summary>
    /// Every scare is named after its type and gets a BoxCollider alongside any extra components,
    /// so scares differ only in their type and their z position.
    /// </summary>
    static T Scare<T>(float z, params System.Type[] with) where T : MonoBehaviour
        => Spawn<T>(typeof(T).Name, new Vector3(0, 0, z), with.Append(typeof(BoxCollider)).ToArray());

    [Fact]
    public void TheDirectorStartsANearbyScareOnceThenWhispers()
    {
        Scene();
        var knock = Scare<backDoorKnockScare>(20, typeof(AudioSource));
        // A second knock scare, farther out at z = 40; the test checks only that the nearer one
        // runs.
        Scare<backDoorKnockScare>(40, typeof(AudioSource));
        Host.Step();
        Random.InitState(0);
        director.ScareSearch();
        Assert.True(knock.hasHappened);
        Assert.Single(knock.GetComponent<AudioSource>().played);
        Assert.True(Played(Sound(hud, "horrorSource")));
        // Three more searches replay no knock; each plays a whisper instead, three in all.
        for (int i = 0; i < 3; i++) director.ScareSearch();
        Assert.Single(knock.GetComponent<AudioSource>().played);
        Assert.Equal(3, whisper.played.Count);
        Vector3 from = whisper.transform.position;
        // The whisper source ends up with every coordinate between 3 and 8.5.
        Assert.All(new[] { from.x, from.y, from.z }, a => Assert.InRange(a, 3f, 8.5f));
    }

    [Fact]
    public void EachScareHappensOnce()
    {
        Scene();
        var scares = new MonoBehaviour[]
        {
            Scare<backDoorKnockScare>(5, typeof(AudioSource)), Scare<simGlitchScareSystem>(10, typeof(AudioSource)),
            Scare<glassBreakScareScript>(15), Scare<alarmScareScript>(20, typeof(AudioSource)),
            Scare<lightFallScareScript>(25), Scare<brickThrowScareScript>(30),
        };
        // Two glass panes that the glass-break scare hides once it has run.
        var panes = Enumerable.Range(0, 2).Select(i => Spawn<glassBreakScript>("Pane", Vector3.zero, typeof(MeshCollider), typeof(MeshRenderer))).ToArray();
        Set(scares[2], "glass", panes);
        // The light-fall scare needs its prefab loaded from Resources.
        Set(scares[4], "fallingLight", Resources.Load<GameObject>("Falling Light"));
        Host.Step();
        Random.InitState(1);
        // 40 searches with seed 1 are enough for all six scares to run, and the counts that follow
        // show that none of them ran twice.
        for (int i = 0; i < 40; i++) director.ScareSearch();
        Assert.All(scares, s => Assert.True(((IScary)s).hasHappened));
        Assert.Single(scares[0].GetComponent<AudioSource>().played);
        Assert.All(Get<POFX_Desaturate[]>(scares[1], "des"), d => Assert.True(d.m_enable));
        Assert.Single(scares[3].GetComponent<AudioSource>().played);
        Assert.Equal(1, Count("Falling Light(Clone)"));
        Rigidbody[] bricks = Object.FindObjectsOfType<Rigidbody>().Where(b => b.name == "Concrete Brick(Clone)").ToArray();
        // The brick throw spawns three bricks, each with a mass of 3.
        Assert.Equal(3, bricks.Length);
        Assert.All(bricks, b => Assert.Equal(3f, b.mass));
        // Four seconds later the panes are hidden, the desaturation is off again and the alarm has
        // stopped.
        Host.Seconds(4);
        Assert.All(panes, p => Assert.False(p.GetComponent<MeshRenderer>().enabled));
        Assert.All(Get<POFX_Desaturate[]>(scares[1], "des"), d => Assert.False(d.m_enable));
        Assert.False(scares[3].GetComponent<AudioSource>().isPlaying);
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(3, true)]
    public void WithNoScareLeftACrawlerMaySpawnOnceTheDaysHaveBegun(int day, bool spawns)
    {
        Scene(day);
        Host.Step();
        Random.InitState(5);
        // With no scare placed, ten searches with seed 5 spawn a clone at the z = 30 marker on day
        // 3, but nothing on day 0.
        for (int i = 0; i < 10; i++) director.ScareSearch();
        Assert.Equal(spawns, Object.FindObjectsOfType<Transform>().Any(t => t.name.EndsWith("(Clone)") && t.position == new Vector3(0, 0, 30)));
    }

    [Fact]
    public void APhraseHeardStartsAScareSearchThenFiveSecondsOfRest()
    {
        Scene();
        // The voice script reacts to phrases that Host.Hear feeds in.
        new GameObject("Voice").AddComponent<testVoiceRecogScript>();
        Host.Step();
        Host.Hear("did you hear that");
        Assert.Single(whisper.played);
        Host.Step();
        // A second phrase straight after the first is ignored; after five seconds another phrase
        // starts a search and plays a second whisper.
        Host.Hear("is this real");
        Assert.Single(whisper.played);
        Host.Seconds(5);
        Host.Hear("is this real");
        Assert.Equal(2, whisper.played.Count);
    }

    [Theory]
    [InlineData(2, 2)]
    [InlineData(1, 0)]
    public void SpotlightsDropOnDayTwoOnly(int day, int spotlights)
    {
        Scene(day);
        var trigger = Spawn<spotlightScareTriggerScript>("Spotlight Trigger", Vector3.zero);
        Host.Step();
        // Entering twice still drops only two spotlights on day two, and none on day one.
        Enter(trigger, player);
        Enter(trigger, player);
        Assert.Equal(spotlights, Count("Breakable Spotlight(Clone)"));
    }

    [Fact]
    public void TheVentScareShowsHappyOnceThenClearsAway()
    {
        Scene();
        var root = new GameObject("Vent Happy");
        var vent = Spawn<ventScareScript>("Vent Trigger", Vector3.zero);
        // The trigger sits under the root, which is expected to be destroyed about four seconds
        // after the scare.
        vent.transform.SetParent(root.transform);
        AudioSource sound = Sound(vent, "happySoundSource");
        Enter(vent, player);
        Enter(vent, player);
        Assert.True(Get<GameObject>(vent, "mesh").activeSelf);
        Assert.Single(sound.played);
        Assert.Equal(new[] { "Scare" }, Get<Animator>(vent, "anim").firedTriggers);
        // By 4.1 s the root is gone, but the happy sound survives with no parent.
        Host.Seconds(4.1f);
        Assert.True(root == null);
        Assert.True(sound != null && sound.transform.parent == null);
    }

    [Fact]
    public void TheVentStartTriggerTurnsItsTargetOn()
    {
        Scene();
        var trigger = Spawn<happyVentStartTrigger>("Happy Vent Start", Vector3.zero);
        Enter(trigger, new GameObject("Crate", typeof(BoxCollider)).transform);
        Assert.False(Get<GameObject>(trigger, "happyStartTrigger").activeSelf);
        Enter(trigger, player);
        Assert.True(Get<GameObject>(trigger, "happyStartTrigger").activeSelf);
    }

    [Fact]
    public void AFallingSpotlightBreaksOnAHardHit()
    {
        Scene();
        var spot = Spawned<spotlightBreakScript>("Objects/Breakable Spotlight", new Vector3(0, 5, 0));
        var floor = new GameObject("Floor", typeof(BoxCollider)).GetComponent<Collider>();
        AudioSource impact = Sound(spot, "impactSound");
        // Falling at 5 units per second sets the wind sound's pitch to 0.25.
        spot.GetComponent<Rigidbody>().velocity = new Vector3(0, -5, 0);
        Host.Step();
        Assert.Equal(0.25f, Sound(spot, "windSound").pitch, 3);
        // A hit given as 0.9 leaves the spotlight whole; one given as 5 destroys it, detaches the
        // impact sound and plays the HUD horror sound.
        Host.Collide(spot.gameObject, floor, Vector3.zero, new Vector3(0, 0.9f, 0));
        Host.Step();
        Assert.False(spot == null);
        Host.Collide(spot.gameObject, floor, Vector3.zero, new Vector3(0, 5, 0));
        Host.Step();
        Assert.True(spot == null);
        Assert.True(impact != null && impact.transform.parent == null);
        Assert.True(Played(Sound(hud, "horrorSource")));
    }

    [Fact]
    public void TheScaffoldBreaksTheElevatorGlass()
    {
        Scene();
        var scaffold = Spawn<scaffoldBreakScript>("Scaffold", Vector3.zero, typeof(Rigidbody));
        // The scaffold finds the glass by its ElevatorBreak tag.
        var glass = new GameObject("Glass", typeof(MeshCollider), typeof(MeshRenderer)) { tag = "ElevatorBreak" };
        Add(glass, typeof(AudioSource));
        Enter(scaffold, glass.transform);
        Assert.True(Played(glass.GetComponent<AudioSource>()));
        // Both the glass's collider and its renderer are off, and one hit particle is spawned.
        Assert.False(glass.GetComponent<MeshCollider>().enabled || glass.GetComponent<MeshRenderer>().enabled);
        Assert.Equal(1, Count("Glass Hit Particle(Clone)"));
    }

    [Fact]
    public void TheElevatorBendsOnceWhenThePlayerComesIn()
    {
        Scene();
        var bend = Spawn<elevatorBendScript>("Elevator", Vector3.zero);
        Enter(bend, player);
        // A second entry fires no second Bend trigger and plays no second sound.
        Enter(bend, player);
        Assert.Equal(new[] { "Bend" }, Get<Animator>(bend, "eleAnim").firedTriggers);
        Assert.Single(Sound(bend, "bendSound").played);
    }
}
