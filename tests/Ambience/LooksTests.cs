/*
 * Builds small scenes by hand out of visual and audio components and checks only what can be seen
 * or heard: lights, materials, colours, sounds, particles, facing, positions and spawned clones.
 * Build creates each object, and Set fills its fields by name. Host then runs frames, time and key
 * input before the asserts. Each test seeds Unity's Random first, so any random pick the
 * components make is the same on every run and the exact-value asserts can hold. Every test ends
 * with NoErrors, so an error during setup or the timed steps still fails it.
 */
using System.Collections.Generic;
using Aura2API;
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.StandIn;
using Xunit;

// What only shows. Lights, materials, footsteps, and things that look, walk and spawn.
public class LooksTests : GameTest
{
    public LooksTests() : base("City") { }

    /// <summary>
    /// A silent mono clip made in code: 44100 samples at 44100 Hz, so one second long; the asserts
    /// only ever read its name.
    /// </summary>
    static AudioClip Clip(string name) => AudioClip.Create(name, 44100, 1, 44100, false);

    static Material Mat(string name) => new Material(Shader.Find("Standard")) { name = name };

    [Fact]
    public void LightsMaterialsAndFootstepsChange()
    {
        // Seed 7 makes every Random draw in this test repeat from run to run.
        Random.InitState(7);
        // Two marker objects the fixture switches; their activeSelf flags, next to light.enabled,
        // are how the asserts read its on or off state.
        GameObject on = new GameObject("Lights On"), off = new GameObject("Lights Off");
        Light light = null;
        // Set fills the fixture's fields by name inside the callback, so the fixture is fully
        // wired before the first Host.Step at the end of setup.
        var fixture = Build("Fixture", go =>
        {
            light = go.AddComponent<Light>();
            var script = go.AddComponent<lightFixtureScript>();
            Set(script, "lightsOn", on);
            Set(script, "lightsOff", off);
            Set(script, "light", light);
            Set(script, "buzz", go.AddComponent<AudioSource>());
        }).GetComponent<lightFixtureScript>();
        var tvLight = Build("TV Light", go => { go.AddComponent<Light>(); go.AddComponent<randomLightColorScript>(); }).GetComponent<Light>();
        MeshRenderer billboard = null;
        Build("Billboard", go => { billboard = go.AddComponent<MeshRenderer>(); var s = go.AddComponent<advertisingBillboardScript>(); Set(s, "ads", new[] { Mat("Burger Ad") }); Set(s, "rend", billboard); });
        MeshRenderer frame = null;
        Build("Gallery", go =>
        {
            frame = go.AddComponent<MeshRenderer>();
            // Three material slots; the later assert expects only slot 2, set up as Blank, to show
            // the Sunflowers artwork, and leaves slots 0 and 1 unchecked.
            frame.sharedMaterials = new[] { Mat("Wood"), Mat("Glass"), Mat("Blank") };
            var s = go.AddComponent<artworkManagerScript>();
            Set(s, "artFrames", new[] { frame });
            Set(s, "artwork", new[] { Mat("Sunflowers") });
        });
        // The timer is one second; the test waits five seconds at its end before expecting the
        // footprint to be gone.
        var footprint = Build("Footprint", go => { go.AddComponent<MeshRenderer>(); go.AddComponent<bloodyFootprintScript>().timer = 1f; });
        var aura = Build("Aura", go => { go.AddComponent<AuraCamera>(); go.AddComponent<resetAuraCam>(); }).GetComponent<AuraCamera>();
        Animator charlie = null;
        // The Animator sits on a child named Rig, not on the menu object, and the Wake trigger is
        // looked for on that child.
        Build("Menu Charlie", go => { charlie = new GameObject("Rig").AddComponent<Animator>(); charlie.transform.SetParent(go.transform); go.AddComponent<mainmenuCharlie>(); });
        AudioSource giant = null, kaiju = null, happy = null;
        ParticleSystem dust = null;
        // Each footstep object gets one clip, so whichever clip it picks is known; only the
        // kaiju's clip name is asserted.
        var giantSteps = Build("Giant", go => { giant = go.AddComponent<AudioSource>(); dust = go.AddComponent<ParticleSystem>(); var s = go.AddComponent<giantHappyFootsteps>(); Set(s, "source", giant); Set(s, "clips", new[] { Clip("Stomp") }); Set(s, "dust", dust); });
        var kaijuSteps = Build("Kaiju", go => { kaiju = go.AddComponent<AudioSource>(); var s = go.AddComponent<kaijuFootstepScript>(); Set(s, "kaijuStepSource", kaiju); Set(s, "kaijuSteps", new[] { Clip("Quake") }); });
        var happySteps = Build("Happy", go => { happy = go.AddComponent<AudioSource>(); var s = go.AddComponent<happyFootstepScript>(); Set(s, "footStepSource", happy); Set(s, "footsteps", new[] { Clip("Squeak") }); });
        // Holding the up arrow later is expected to spin the wheel about x in the negative
        // direction and to raise _MotionAmount on this renderer's material above zero.
        var wheel = Build("Wheel", go => { go.AddComponent<Rigidbody>(); go.AddComponent<BoxCollider>(); var s = go.AddComponent<ExampleWheelController>(); s.acceleration = 2f; s.motionVectorRenderer = go.AddComponent<MeshRenderer>(); });
        var bounce = new PhysicMaterial("Bouncy");
        var ball = Build("Dodgeball", go => { go.AddComponent<SphereCollider>(); Set(go.AddComponent<dodgeballScript>(), "mat", bounce); });
        // A single step after everything is built; the start-time asserts below (billboard, frame,
        // TV colour, camera, wake trigger, ball) depend on it running first.
        Host.Step();

        // The fixture starts off and flickers back on when toggled; KillLighting puts it out.
        Assert.False(light.enabled);
        // Before any toggle, only the off marker is active.
        Assert.True(off.activeSelf && !on.activeSelf);
        fixture.ToggleLight();
        // Two seconds are allowed for the flicker to finish before the on state is checked.
        Host.Seconds(2f);
        Assert.True(light.enabled && on.activeSelf && !off.activeSelf);
        fixture.KillLighting();
        Assert.False(light.enabled);

        // Reading renderer.material makes Unity return an instance copy named with " (Instance)"
        // appended, so this name means the billboard put on the one ad in its list.
        Assert.Equal("Burger Ad (Instance)", billboard.material.name);
        Assert.Equal("Sunflowers (Instance)", frame.materials[2].name);
        // Any colour other than white passes; the exact colour is not pinned.
        Assert.NotEqual(Color.white, tvLight.color);
        Assert.True(aura.enabled);
        Assert.Contains("Wake", charlie.firedTriggers);
        // Collider.material also returns an instance, so the dodgeball's collider is expected to
        // carry the Bouncy material.
        Assert.Equal("Bouncy (Instance)", ball.GetComponent<SphereCollider>().material.name);

        // Each footstep method is fired by name. SendMessage with default options reports an error
        // when nothing on the object has a method with that name, so the exact spelling, KaijUStep
        // included, matters.
        foreach (var (go, message) in new[] { (giantSteps, "FootStep"), (kaijuSteps, "KaijUStep"), (happySteps, "FootStep") }) go.SendMessage(message);
        Assert.True(giant.isPlaying && dust.isPlaying && kaiju.isPlaying && happy.isPlaying);
        Assert.Equal("Quake", kaiju.clip.name);

        // The key is held for three steps and released before the checks, so the asserts read the
        // wheel after the input has stopped.
        Host.Hold(KeyCode.UpArrow);
        Host.Step(3);
        Host.Release(KeyCode.UpArrow);
        Assert.True(wheel.GetComponent<Rigidbody>().angularVelocity.x < 0);
        Assert.True(wheel.GetComponent<MeshRenderer>().material.GetFloat("_MotionAmount") > 0);

        // The footprint fades out and goes once its timer has run.
        Host.Seconds(5f);
        // Unity's overloaded == makes a destroyed object compare equal to null, which Assert.Null
        // would not see.
        Assert.True(footprint == null);
        NoErrors();
    }

    [Fact]
    public void WatchersTurnAndWalkersWalk()
    {
        // Seed 11 fixes this run's random draws; with it, the runner's yell is expected to be Yell
        // 0 and the spreader to make four bottles.
        Random.InitState(11);
        var player = new GameObject("Main Character");
        // Player at (10,0,0), camera at (0,0,10) and target at (-10,0,0) lie on different axes, so
        // each expected facing shows which one a watcher turned to.
        player.transform.position = new Vector3(10, 0, 0);
        // The MainCamera tag is what Camera.main looks for.
        var camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, 10);
        var target = new GameObject("Target");
        target.transform.position = new Vector3(-10, 0, 0);

        var watcher = Build("Watcher", go => go.AddComponent<lookAtScript>());
        var blink = new GameObject("Eyelid");
        var blinkPos = new GameObject("Blink Pos");
        blinkPos.transform.position = Vector3.up;
        var eye = Build("Eye", go => { var s = go.AddComponent<lookAtPlayerScript>(); Set(s, "blink", blink); Set(s, "blinkpos", blinkPos); Set(s, "noblinkpos", new GameObject("Open Pos")); });
        var pointer = Build("Pointer", go => go.AddComponent<lookAtGameObject>().lookatGameoject = target);
        // The IK weight starts at 0; after 50 seconds it is expected to be about 1, compared to
        // one decimal place.
        var stare = Build("Stare Root", go => { go.AddComponent<LookAtIK>().solver.IKPositionWeight = 0f; go.AddComponent<scaryStare>(); go.AddComponent<findIkSpotScript>(); });
        var weather = Build("Rain", go => go.AddComponent<weatherFollowScript>());
        // Raised to y 30; after a step it is expected at (10,30,0), with the player's x and z and
        // its own height kept.
        weather.transform.position = new Vector3(0, 30, 0);
        var worm = Build("Worm", go => go.AddComponent<wormScript>());

        var destination = new GameObject("Exit");
        destination.transform.position = new Vector3(0, 0, 20);
        AudioSource yell = null;
        var runner = Build("Running Happy", go =>
        {
            go.AddComponent<NavMeshAgent>().speed = 5f;
            yell = go.AddComponent<AudioSource>();
            var s = go.AddComponent<movehappyscript>();
            Set(s, "dest", destination);
            Set(s, "happyYell", yell);
            Set(s, "happyYells", new[] { Clip("Yell 0"), Clip("Yell 1"), Clip("Yell 2") });
        });
        var landlord = Build("Landlord", go => { go.AddComponent<NavMeshAgent>(); go.AddComponent<Animator>(); go.AddComponent<landlordScript>(); });
        var visitor = Build("Visitor", go => { go.AddComponent<NavMeshAgent>(); go.AddComponent<museumCustomerScript>().navPoints = new List<GameObject> { target }; });
        // totalItems 3 with one prefab, so three "Can(Clone)" objects are expected after the first
        // step; Instantiate adds the "(Clone)" suffix.
        var generator = Build("Generator", go => { var g = go.AddComponent<randomItemGenerator>(); g.randomItems = new List<GameObject> { Resources.Load<GameObject>("Objects/Can") }; g.totalItems = 3; });
        // minAmount 4 and maxAmount 5; with seed 11 the count checked after 50 seconds is exactly
        // four bottles.
        var spreader = Build("Spreader", go => { var t = go.AddComponent<trashSpreaderScript>(); Set(t, "trash", new List<GameObject> { Resources.Load<GameObject>("Trash/Bottle") }); t.minAmount = 4; t.maxAmount = 5; });
        var pulse = Build("Pulse", go => { go.AddComponent<Rigidbody>(); go.AddComponent<BoxCollider>(); go.AddComponent<randomPulse>().onlyOnStart = true; });
        var pathfinder = Build("Pathfinder", go => { go.AddComponent<MeshRenderer>(); go.AddComponent<aiPathfinderScript>(); });
        Host.Step();

        Assert.Equal(new Vector3(10, 30, 0), weather.transform.position);
        Assert.NotEqual(Quaternion.identity, worm.transform.rotation);
        // Unity's Vector3 == allows a tiny tolerance, so a direction computed by a look-at still
        // matches; Vector3.forward points from the origin to the camera at (0,0,10).
        Assert.True(watcher.transform.forward == Vector3.forward);
        Assert.True(eye.transform.forward == Vector3.forward);
        // Vector3.left points from the origin toward the target at (-10,0,0).
        Assert.True(pointer.transform.forward == Vector3.left);
        Assert.NotEqual(Vector3.zero, pulse.GetComponent<Rigidbody>().velocity);
        Assert.Equal(3, System.Array.FindAll(GameObject.FindObjectsOfType<Transform>(), t => t.name == "Can(Clone)").Length);

        // Fifty seconds is far more than the 4 seconds that 20 units at speed 5 need, so the
        // runner is expected to be standing on the exit.
        Host.Seconds(50f);
        // Unseen and far, the stare turns the head to the player.
        Assert.Equal(1f, stare.GetComponent<LookAtIK>().solver.IKPositionWeight, 1);
        Assert.True(runner.transform.position == new Vector3(0, 0, 20));
        Assert.Equal("Yell 0", yell.clip.name);
        Assert.NotEqual(Vector3.zero, landlord.transform.position);
        Assert.NotEqual(Vector3.zero, visitor.transform.position);
        Assert.Equal(4, System.Array.FindAll(GameObject.FindObjectsOfType<Transform>(), t => t.name == "Bottle(Clone)").Length);
        Assert.NotEqual(Vector3.zero, spreader.transform.position);

        // P searches for a spot the camera can't see and marks it with a sphere.
        Host.Press(KeyCode.P);
        // GameObject.Find returns only active objects, so the marker sphere must exist and be
        // active.
        Assert.NotNull(GameObject.Find("Sphere"));
        NoErrors();
    }

    [Fact]
    public void ThePathfinderSeenByTheCameraSearchesUntilItFindsASpotOutOfView()
    {
        Random.InitState(3);
        new GameObject("Main Character");
        var camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        // With identity rotation the camera looks along +z from z -20, and the first assert checks
        // that the pathfinder is then in view.
        camera.transform.position = new Vector3(0, 0, -20);
        var pathfinder = Build("Pathfinder", go => { go.AddComponent<MeshRenderer>(); go.AddComponent<aiPathfinderScript>(); });
        Host.Step();
        // isVisible is updated by rendering, so it is read only after a step has drawn a frame.
        Assert.True(pathfinder.GetComponent<MeshRenderer>().isVisible);

        Host.Press(KeyCode.P);
        // One step after P is all the search gets: the pathfinder is expected out of view, with
        // the sphere on its exact position.
        Host.Step();
        Assert.False(pathfinder.GetComponent<MeshRenderer>().isVisible);
        Assert.Equal(pathfinder.transform.position, GameObject.Find("Sphere").transform.position);
        NoErrors();
    }
}
