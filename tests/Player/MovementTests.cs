// Swimming (the water trigger's effects, the swap between motor and rigidbody), the drunk
// effect, and footsteps by ground material.
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// Tests swimming, the drunk effect and footsteps on the player from PlayerTest. Trigger callbacks
/// are sent as messages instead of coming from physics, and the resulting sound is read back from
/// the shared "Mixer" asset's parameters. Footsteps are checked through the oneShots recorded on
/// the footstep AudioSource, with the clip names that Wire gave them.
/// </summary>
public class MovementTests : PlayerTest
{
    /// <summary>
    /// Returns NaN when the parameter can't be read, so a missing parameter fails the equality and
    /// range checks instead of reading as 0.
    /// </summary>
    static float Mixer(string parameter) => Resources.Load<AudioMixer>("Mixer").GetFloat(parameter, out float v) ? v : float.NaN;

    /// <summary>
    /// The motor, rigidbody and footstep references are set before Wire runs. Wire only fills
    /// fields that are still empty, so it keeps these and creates the remaining effects, sources
    /// and clips as children.
    /// </summary>
    swimmingScript Swimmer()
    {
        Player();
        var swim = Body.AddComponent<swimmingScript>();
        Set(swim, "motor", Motor);
        Set(swim, "rb", Body.GetComponent<Rigidbody>());
        Set(swim, "footSteps", Body.GetComponent<playerFootstepScript>());
        return Wire(swim);
    }

    [Fact]
    public void WaterOverTheHeadMufflesTheSoundAndSetsTheSwimState()
    {
        swimmingScript swim = Swimmer();
        var head = Cam.AddComponent<swimmingEffectsScript>();
        Set(head, "swimScript", swim);
        Wire(head);
        var water = Make<BoxCollider>("Lake");
        water.tag = "Water";
        Host.Step();
        // Step first so both scripts have started. The "Water" tag on the lake collider is what
        // the test relies on for the head to count as submerged.
        head.SendMessage("OnTriggerEnter", water);
        Host.Step();
        // Going under is expected to lower the mixer's WaterLowPass to 714, and leaving the water
        // restores it to 22000.
        Assert.Equal((true, 714f, true, true), (Get<GameObject>(head, "swimmingEffect").activeSelf, Mixer("WaterLowPass"), swim.submerged, Hud.isSwimming));
        Assert.True(Get<AudioSource>(swim, "waterAmbience").isPlaying && Get<ParticleSystem>(swim, "bubbles").isPlaying);
        Assert.StartsWith("submergeSounds", Get<AudioSource>(swim, "submerganceSource").clip.name);

        head.SendMessage("OnTriggerExit", water);
        Host.Step();
        Assert.Equal((false, 22000f, false, false), (Get<GameObject>(head, "swimmingEffect").activeSelf, Mixer("WaterLowPass"), swim.submerged, Hud.isSwimming));
        Assert.False(Get<AudioSource>(swim, "waterAmbience").isPlaying || Get<ParticleSystem>(swim, "bubbles").isPlaying);
        Clean();
    }

    [Fact]
    public void SwimmingHandsThePlayerToTheRigidbodyAndBackWithTheSpeed()
    {
        swimmingScript swim = Swimmer();
        var body = Body.GetComponent<Rigidbody>();
        Host.Step();
        Motor.BaseVelocity = new Vector3(4f, 0f, 0f);
        Host.Step();
        // The motor is moving at 4 along x when swimming starts. The test expects the motor and
        // footsteps to be disabled, the body to become non-kinematic, and half that speed, 2, to
        // be handed to the rigidbody.
        swim.StartSwimming();
        Assert.Equal((true, false, false, false), (swim.isSwimming, Motor.enabled, body.isKinematic, Body.GetComponent<playerFootstepScript>().enabled));
        Assert.Equal(new Vector3(2f, 0f, 0f), body.velocity);

        body.velocity = new Vector3(0f, 0f, 1f);
        Host.Step();
        // From a body velocity of (0,0,1), stopping is expected to give the motor (0,1,10) within
        // 0.01 and zero the rigidbody's velocity. The body turns kinematic again only after the
        // next step.
        swim.StopSwimming();
        Assert.Equal((false, true, true), (swim.isSwimming, Motor.enabled, Body.GetComponent<playerFootstepScript>().enabled));
        Assert.InRange((Motor.BaseVelocity - new Vector3(0f, 1f, 10f)).magnitude, 0f, 0.01f);
        Assert.Equal(Vector3.zero, body.velocity);
        Host.Step();
        Assert.True(body.isKinematic);
        Clean();
    }

    [Fact]
    public void TheDrunkEffectFadesInWhileInvincibleAndOutAfter()
    {
        PlayerCanvas();
        drunkscript drunk = null;
        Build("Drunk Effect", go =>
        {
            // The volume is created inside the callback so the script and its PostProcessVolume
            // share one object. The weight starts at 0, so any weight measured later comes from
            // the effect.
            drunk = Wire(go.AddComponent<drunkscript>());
            drunk.pp = go.AddComponent<PostProcessVolume>();
            drunk.pp.weight = 0f;
        });
        Host.Step();
        (Hud.invincible, Hud.invTimer) = (true, 20f);
        Host.Seconds(3f);
        Assert.InRange(drunk.pp.weight, 0.3f, 0.4f);
        Assert.InRange(Mixer("WaterLowPass"), 11000f, 13000f);
        Assert.InRange(Mixer("Echo"), 0.3f, 0.4f);

        Hud.invincible = false;
        // Once invincibility ends, 3 seconds should bring all three values back to rest: weight 0,
        // low-pass 22000 and echo 0.
        Host.Seconds(3f);
        Assert.True(drunk.pp.weight <= 0f && Mixer("WaterLowPass") >= 22000f && Mixer("Echo") <= 0f);
        // At rest the effect is expected to leave alone a mixer value set by something else.
        Resources.Load<AudioMixer>("Mixer").SetFloat("WaterLowPass", 5000f);
        Host.Step();
        Assert.Equal(5000f, Mixer("WaterLowPass"));
        Clean();
    }

    /// <summary>
    /// Each row gives the Floor's physic material and a forward speed with the clip prefix expected
    /// for it: 4 walks, 6 runs and 2 crouches.
    /// </summary>
    [Theory]
    [InlineData("Surface_Concrete", 4f, "concreteWalk")]
    [InlineData("Surface_Wet", 6f, "wetRun")]
    [InlineData("Surface_Wood", 2f, "woodCrouch")]
    public void AStepSoundsLikeTheGroundAndThePace(string material, float speed, string clips)
    {
        Player();
        GameObject.Find("Floor").GetComponent<Collider>().material = new PhysicMaterial(material);
        AudioSource feet = Get<AudioSource>(Body.GetComponent<playerFootstepScript>(), "footstepSource");
        // Two steps let the character settle on the floor before it moves.
        Host.Step(2);
        Motor.BaseVelocity = new Vector3(0f, 0f, speed);
        Host.Seconds(0.7f);
        Assert.NotEmpty(feet.oneShots);
        // Every clip played in 0.7 seconds must carry the prefix, so a single step taken on the
        // wrong ground or at the wrong pace fails the test.
        Assert.All(feet.oneShots, c => Assert.StartsWith(clips, c.name));
        Clean();
    }

    [Fact]
    public void JumpingLandingAndFallingWindFollowTheGround()
    {
        Player();
        var steps = Body.GetComponent<playerFootstepScript>();
        AudioSource feet = Get<AudioSource>(steps, "footstepSource"), wind = Get<AudioSource>(steps, "fallingWind");
        Host.Step(2);
        // Lifting the body 3 units with a downward speed of 50 is expected to play exactly one
        // jump sound for the concrete floor it left. It should also clear isGrounded and raise the
        // falling wind to 0.5.
        Body.transform.position = new Vector3(0f, 3f, 0f);
        Motor.BaseVelocity = new Vector3(0f, -50f, 0f);
        Host.Step(2);
        Assert.StartsWith("concreteJump", feet.oneShots.Single().name);
        Assert.Equal((false, 0.5f), (steps.isGrounded, wind.volume));

        var wood = Make<BoxCollider>("Deck", new Vector3(0f, -0.5f, 20f));
        (wood.size, wood.material) = (new Vector3(4f, 3f, 4f), new PhysicMaterial("Surface_Wood"));
        Body.transform.position = new Vector3(0f, 1.4f, 20f);
        Motor.BaseVelocity = Vector3.zero;
        Host.Step(2);
        // The landing sound comes from the deck's wood material, not the concrete floor, and
        // landing should silence the wind.
        Assert.StartsWith("woodLand", feet.oneShots.Last().name);
        Assert.Equal((true, 0f), (steps.isGrounded, wind.volume));
        Clean();
    }

    [Fact]
    public void APlayerWhoStartsInTheAirLandsWithTheGroundsSound()
    {
        Player();
        AudioSource feet = Get<AudioSource>(Body.GetComponent<playerFootstepScript>(), "footstepSource");
        Body.transform.position = new Vector3(0f, 3f, 0f);
        Host.Step(2);
        // y 0.9 is the height Player starts the body at. Only one sound, a concrete landing, is
        // expected, with no jump, because the fall started in the air.
        Body.transform.position = new Vector3(0f, 0.9f, 0f);
        Host.Step(2);
        Assert.StartsWith("concreteLand", feet.oneShots.Single().name);
        Clean();
    }
}
