// The player's body: hints, pausing and the speed limit (playerFunctionHelper and its
// modded twin), the UtilityScript helpers, noise and light levels, the HUD leftovers, harm and the shower.
using GameManagement;
using KinematicCharacterController;
using KinematicCharacterController.Examples;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class BodyTests : PlayerTest
{
    /// <summary>
    /// A dialogue trigger shows its line as a notice with an empty title but does not add it to the
    /// notes. With multiDialogue set, the line comes from lines instead. The lever and the stereo
    /// show their fixed warnings through the same notice.
    /// </summary>
    [Fact]
    public void HintsShowTheirTextWithoutKeepingItInTheNotes()
    {
        PlayerCanvas();
        var trigger = Make<dialogueTrigger>("Dialogue");
        Set(trigger, "dialogue", "Something smells off in here...");
        var player = Make<CapsuleCollider>("Main Character");
        Host.Step();
        trigger.SendMessage("OnTriggerEnter", player);
        Assert.Equal(("", "Something smells off in here...", true), Shown(Note));
        Assert.DoesNotContain("smells", Progress.notes);

        (trigger.multiDialogue, trigger.lines) = (true, new[] { "Hello?", "Hello?" });
        trigger.SendMessage("OnTriggerEnter", player);
        Assert.Equal("Hello?", Shown(Note).description);
        Make<runicControlPanelSystem>("Runic Panel");
        Make<runicControlPanelLeverScript>("Lever").Interact();
        Assert.Equal("I should only pull this if I need to...", Shown(Note).description);
        Make<stereoSystemScript>("Stereo").ResumeButton();
        Assert.Equal("You need to load a CD first!", Shown(Note).description);
        Clean();
    }

    /// <summary>
    /// PausePlayer disables all five character behaviours and sets the move speed to 0.
    /// ResumePlayer re-enables them, restores the speed to 10 and locks the cursor, but
    /// playerIsPaused only clears after a short delay, checked at 0.15 s.
    /// </summary>
    [Fact]
    public void PausingSwitchesTheCharacterOffAndResumingBackOn()
    {
        Player();
        Host.Step();
        var parts = new Behaviour[] { Body.GetComponentInParent<ExamplePlayer>(), Motor, Cam.GetComponent<ExampleCharacterCamera>(), Body.GetComponent<ExampleCharacterController>(), Body.GetComponent<playerFootstepScript>() };
        UtilityScript.PausePlayer();
        Assert.All(parts, p => Assert.False(p.enabled));
        Assert.Equal((0f, true), (ExampleCharacterController.instance.MaxStableMoveSpeed, Helper.playerIsPaused));
        UtilityScript.ResumePlayer();
        Assert.All(parts, p => Assert.True(p.enabled));
        Assert.Equal((10f, true, CursorLockMode.Locked), (ExampleCharacterController.instance.MaxStableMoveSpeed, Helper.playerIsPaused, Cursor.lockState));
        Host.Seconds(0.15f);
        Assert.False(Helper.playerIsPaused);

        AudioClip ding = Clip("Ding");
        Helper.PlayHudSound(ding);
        // The last entry in played must be the clip just sent.
        Assert.Equal(ding, Helper.hudSFX.played[^1]);
        Clean();
    }

    /// <summary>
    /// A base velocity of 200 along z is past the limit. The body is put back at the origin and a
    /// notice is shown, and the next step shows that notice again in German.
    /// </summary>
    [Fact]
    public void ASpeedPastTheLimitPutsThePlayerBackWithAPopup()
    {
        Player();
        Host.Step();
        Body.transform.position = new Vector3(5f, 0.9f, 5f);
        Motor.BaseVelocity = new Vector3(0f, 0f, 200f);
        Host.Step();
        Assert.Equal(Vector3.zero, Body.transform.position);
        Assert.Equal(("You broke it", "Let's pretend that never happened, okay?", true), Shown(Note));
        Progress.language = "German";
        Host.Step();
        Assert.Equal(("Kaputt (dank dir)", "Tun wir einfach so, als wäre nichts gewesen.", true), Shown(Note));

        // While inVehicle is 1, the check is skipped and the body stays where it was placed.
        Progress.inVehicle = 1;
        Body.transform.position = new Vector3(5f, 0.9f, 5f);
        Host.Step();
        Assert.Equal(new Vector3(5f, 0.9f, 5f), Body.transform.position);
        Clean();
    }

    /// <summary>
    /// moddedPlayerFunctionHelper toggles the motor, the footsteps and its own playerIsPaused flag,
    /// with no delay on resume. Unlike the base helper, it still resets the body while inVehicle is
    /// 1.
    /// </summary>
    [Fact]
    public void TheModdedHelperPausesAndResetsEvenInAVehicle()
    {
        Player();
        var modded = Body.transform.parent.gameObject.AddComponent<moddedPlayerFunctionHelper>();
        // The modded helper shares the base helper's HUD audio source.
        modded.hudSFX = Helper.hudSFX;
        Host.Step();
        modded.PausePlayer();
        Assert.Equal((false, false, true), (Motor.enabled, Body.GetComponent<playerFootstepScript>().enabled, modded.playerIsPaused));
        modded.ResumePlayer();
        Assert.Equal((true, true, false), (Motor.enabled, Body.GetComponent<playerFootstepScript>().enabled, modded.playerIsPaused));

        Progress.inVehicle = 1;
        Body.transform.position = new Vector3(5f, 0.9f, 5f);
        Motor.BaseVelocity = new Vector3(0f, 0f, 200f);
        Host.Step();
        Assert.Equal(Vector3.zero, Body.transform.position);
        Assert.Equal("You broke it", Shown(Note).title);
        Clean();
    }

    /// <summary>
    /// FadeScene disables the hands and pausing and spawns a fade canvas, but no loading screen.
    /// StartLoading spawns the loading screen, and GameOver spawns its own canvas.
    /// </summary>
    [Fact]
    public void TheUtilityHelpersFadeLoadEndTheGameAndKeepNotes()
    {
        Player();
        Host.Step();
        UtilityScript.FadeScene();
        Assert.Equal((false, false), (Hands.enabled, pauseControllerScript.instance.canPause));
        Assert.NotNull(GameObject.Find("Fade Out Canvas(Clone)"));
        Assert.Null(GameObject.Find("Loading Screen(Clone)"));
        Progress.inVehicle = 1;
        UtilityScript.StartLoading();
        Assert.NotNull(GameObject.Find("Loading Screen(Clone)"));
        UtilityScript.GameOver();
        Assert.NotNull(GameObject.Find("Game Over Canvas(Clone)"));

        // The same note added twice is kept only once, as a bullet line ending in a newline.
        UtilityScript.ContextPopup("Receipt", "Bought a mop");
        UtilityScript.ContextPopup("Receipt", "Bought a mop");
        Assert.Equal("• Bought a mop\n", Progress.notes);
        // AssignObjective writes its text straight into the Objective Text label.
        UtilityScript.AssignObjective("Go home");
        Assert.Equal("Go home", GameObject.Find("Objective Text").GetComponent<TMPro.TextMeshProUGUI>().text);
        Clean();
    }

    /// <summary>
    /// Moving at speed 4 on the ground is expected to give a noise level of 8, and leaving the
    /// ground drops it to 0. The spotlight, with range 15, gets a trigger sphere of radius 10.
    /// </summary>
    [Fact]
    public void NoiseFollowsTheSpeedOnTheGroundAndLightTheDistanceToASpotlight()
    {
        PlayerCanvas();
        var body = Make<KinematicCharacterMotor>("Main Character", new Vector3(0f, 1f, 0f));
        var noise = body.gameObject.AddComponent<playerVisibilityScript>();
        var capsule = body.gameObject.AddComponent<CapsuleCollider>();
        // The camera sits at height 1.6, level with the spotlight six units ahead.
        new GameObject("Camera").transform.position = new Vector3(0f, 1.6f, 0f);
        var spot = Make<Light>("Spotlight", new Vector3(0f, 1.6f, 6f));
        spot.range = 15f;
        var detector = spot.gameObject.AddComponent<lightDetectionScript>();
        body.BaseVelocity = new Vector3(4f, 0f, 0f);
        body.GroundingStatus.FoundAnyGround = true;
        Host.Step();
        Assert.Equal((8f, 10f), (noise.playerNoiseLevel, spot.GetComponent<SphereCollider>().radius));
        body.GroundingStatus.FoundAnyGround = false;
        Host.Step();
        Assert.Equal(0f, noise.playerNoiseLevel);

        // Inside the spotlight's trigger, with a clear line of sight, the player can be seen at
        // light level 3.
        spot.SendMessage("OnTriggerEnter", capsule);
        Host.Step();
        Assert.Equal((true, 3f), (noise.canBeSeen, noise.playerLightLevel));
        // The wall spans x -1 to 1, y 0.3 to 2.3 and z 2.9 to 3.1. It therefore cuts the line from
        // the camera at z 0 to the light at z 6, and the player becomes hidden.
        var wall = Make<BoxCollider>("Wall", new Vector3(0f, 1.3f, 3f));
        wall.size = new Vector3(2f, 2f, 0.2f);
        Host.Step();
        Assert.Equal((false, 0f), (noise.canBeSeen, noise.playerLightLevel));
        // With the wall gone and the trigger left, the detector clears isOverPlayer and the player
        // can no longer be seen.
        Object.Destroy(wall.gameObject);
        spot.SendMessage("OnTriggerExit", capsule);
        Host.Step();
        Assert.Equal((false, false), (detector.isOverPlayer, noise.canBeSeen));
        Clean();
    }

    /// <summary>
    /// The damage overlay still exists at 1.4 s and is gone by 1.6 s. killUIScript.Die destroys the
    /// root two levels up, not just its own object.
    /// </summary>
    [Fact]
    public void TheDamageOverlayGoesAfterASecondAndAHalfAndKillUIRemovesItsRoot()
    {
        Player();
        Host.Step();
        Hud.RemoveHealth(1, "normal");
        Host.Step();
        GameObject overlay = GameObject.Find("Damage Canvas(Clone)");
        Host.Seconds(1.4f);
        Assert.True(overlay != null);
        Host.Seconds(0.2f);
        Assert.True(overlay == null);

        var root = new GameObject("Menu Root");
        Child(Child(root.transform, "Panel").transform, "Quit").AddComponent<killUIScript>().Die();
        Host.Step();
        Assert.True(root == null);
        Clean();
    }

    /// <summary>
    /// Adds a new capsule to the body on every call, so each test calls it at most once and reuses
    /// the result.
    /// </summary>
    Collider PlayerBody() => Body.AddComponent<CapsuleCollider>();

    /// <summary>
    /// Sends OnTriggerStay once per frame and steps the host, covering the given seconds rounded up
    /// to whole frames of Host.FrameTime.
    /// </summary>
    void Stay(GameObject zone, Collider other, float seconds)
    {
        for (float t = 0f; t < seconds; t += Host.FrameTime)
        {
            zone.SendMessage("OnTriggerStay", other);
            Host.Step();
        }
    }

    /// <summary>
    /// Works like Stay but delivers OnCollisionStay through Host.Collide with zero vectors.
    /// </summary>
    void Touch(GameObject surface, Collider other, float seconds)
    {
        for (float t = 0f; t < seconds; t += Host.FrameTime)
        {
            Host.Collide(surface, other, Vector3.zero, Vector3.zero, "OnCollisionStay");
            Host.Step();
        }
    }

    /// <summary>
    /// The kill zone takes health to 0, marks the HUD dead, shows the game over canvas and counts
    /// one death in the prefs.
    /// </summary>
    [Fact]
    public void AKillZoneTakesAllHealthAndTheGameIsOver()
    {
        Player();
        var zone = Make<killplayerScript>("Kill Zone");
        Host.Step();
        zone.SendMessage("OnTriggerEnter", PlayerBody());
        Host.Step();
        Assert.Equal((0, true), (Progress.health, Hud.dead));
        Assert.NotNull(GameObject.Find("Game Over Canvas(Clone)"));
        Assert.Equal(1, FileBasedPrefs.GetInt("deathcount", 0));
        Clean();
    }

    /// <summary>
    /// Both scripts ignore a crate and take the player's full 7 health in one touch.
    /// </summary>
    [Theory]
    [InlineData(typeof(damagePlayerScript))]
    [InlineData(typeof(sewerHappyScript))]
    public void ATouchTakesSevenHealth(System.Type harm)
    {
        Player();
        var zone = Wire(new GameObject("Harm").AddComponent(harm));
        Host.Step();
        // A collider that is not the player must leave health at 7.
        zone.SendMessage("OnTriggerEnter", Make<BoxCollider>("Crate"));
        Assert.Equal(7, Progress.health);
        zone.SendMessage("OnTriggerEnter", PlayerBody());
        Assert.Equal(0, Progress.health);
        Clean();
    }

    /// <summary>
    /// The instant zone burns 1 on entry, taking health from 7 to 6. Staying 1.05 s at a rate of
    /// 0.5 gives two more ticks, from 6 to 4. The hot plate at rate 1 ticks once in 1.05 s, from 4
    /// to 3.
    /// </summary>
    [Fact]
    public void FireBurnsOnePointPerTickWhileThePlayerStaysInIt()
    {
        Player();
        Collider body = PlayerBody();
        var zone = Make<burnZoneScript>("Fire");
        (zone.burnRate, zone.instant) = (0.5f, true);
        var surface = Make<burnSurfaceScript>("Hot Plate");
        surface.burnRate = 1f;
        Host.Step();
        zone.SendMessage("OnTriggerEnter", body);
        Assert.Equal(6, Progress.health);
        Stay(zone.gameObject, body, 1.05f);
        Assert.Equal(4, Progress.health);
        // Leaving the zone stops its burning, so the plate is measured on its own.
        zone.SendMessage("OnTriggerExit", body);

        Touch(surface.gameObject, body, 1.05f);
        Assert.Equal(3, Progress.health);
        Clean();
    }

    /// <summary>
    /// With the default rates, 2 s covers one tick at 1.25 s but not a second one at 2.5 s. Each
    /// source therefore takes exactly 1 point: 7 to 6, then 6 to 5.
    /// </summary>
    [Fact]
    public void FireAndAHotPlateWithoutARateBurnEveryOneAndAQuarterSeconds()
    {
        Player();
        Collider body = PlayerBody();
        var zone = Make<burnZoneScript>("Fire");
        var surface = Make<burnSurfaceScript>("Hot Plate");
        Host.Step();
        Stay(zone.gameObject, body, 2f);
        Assert.Equal(6, Progress.health);
        zone.SendMessage("OnTriggerExit", body);

        Touch(surface.gameObject, body, 2f);
        Assert.Equal(5, Progress.health);
        Clean();
    }

    /// <summary>
    /// Contact for 0.9 s does no harm, and by 1.1 s one point has been taken, from 7 to 6.
    /// </summary>
    [Fact]
    public void WorkHappyHurtsOncePerSecondOfContact()
    {
        Player();
        Collider body = PlayerBody();
        GameObject happy = new GameObject("Get To Work Happy(Clone)");
        happy.AddComponent<UnityEngine.AI.NavMeshAgent>();
        happy.AddComponent<Animator>();
        Wire(happy.AddComponent<workHappyScript>());
        Host.Step();
        Stay(happy, body, 0.9f);
        Assert.Equal(7, Progress.health);
        Stay(happy, body, 0.2f);
        Assert.Equal(6, Progress.health);
        Clean();
    }

    /// <summary>
    /// Standing in the running shower raises health and energy from 3 to 5 within 4.1 s. After the
    /// player leaves, nothing more is given, and the water has stopped by 10.4 s from the start.
    /// </summary>
    [Fact]
    public void TheShowerRunsForItsTimeAndHealsWhoeverStandsInIt()
    {
        Player();
        (Progress.health, Progress.energy) = (3, 3);
        var shower = Item("Shower", new Vector3(5f, 1f, 5f), "Untagged", typeof(showerScrip)).GetComponent<showerScrip>();
        ParticleSystem water = Get<ParticleSystem>(shower, "showerVFX");
        Host.Step();
        shower.Interact();
        shower.SendMessage("OnTriggerEnter", PlayerBody());
        Assert.True(water.isPlaying);
        Host.Seconds(4.1f);
        Assert.Equal((5, 5), (Progress.health, Progress.energy));
        shower.SendMessage("OnTriggerExit", Body.GetComponent<Collider>());
        Host.Seconds(6.3f);
        Assert.False(water.isPlaying);
        Assert.Equal((5, 5), (Progress.health, Progress.energy));
        Clean();
    }

    /// <summary>
    /// Interacting again while the shower runs shows a reminder in the current language.
    /// </summary>
    [Fact]
    public void ARunningShowerAsksThePlayerToStandInIt()
    {
        Player();
        var shower = Item("Shower", new Vector3(5f, 1f, 5f), "Untagged", typeof(showerScrip)).GetComponent<showerScrip>();
        Host.Step();
        shower.Interact();
        shower.Interact();
        Assert.Equal(("Shower", "it's already running, stand in it to relax", true), Shown(Note));
        Progress.language = "Portuguese";
        shower.Interact();
        Assert.Equal(("Chuveiro", "Já está ligado, é só entrar e relaxar!", true), Shown(Note));
        Clean();
    }
}
