/*
 * Tests the post-processing rig and the switch between simulation and reality. PostProcessing
 * builds the control script with its drunk, sick and evil-farm effects. Held puts an item in the
 * player's hand as a pick-up does, so that using it runs the item's own effect. The tests check
 * visibility, fades and audio mixer values over simulated time. SimTrigger builds a simulation
 * trigger and returns, through out parameters, the profile, gasp source and flashlight sway it
 * changes.
 */
using System.Linq;
using KinematicCharacterController.Examples;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.StandIn;
using Xunit;

// The simulation and reality, drink and sickness on the screen.
public class RealityTests : TravelTest
{
    public RealityTests() : base("BurgerFarm") { }

    postProcessingControlScript control;
    Animator warp;
    AudioSource whoosh;
    GameObject drunk, sick, evilFarm;
    drunkscript bleeding;

    // The post-processing rig: the warp animator, the transition sound, and the drunk, sick and
    // evil-farm effects; the drunk effect carries the bleeding fade on its own volume.
    void PostProcessing()
    {
        drunk = Hidden("Drunk PP");
        bleeding = drunk.AddComponent<drunkscript>();
        bleeding.pp = drunk.AddComponent<PostProcessVolume>();
        // Weight starts at 0 so the drink test can see the bleeding fade rise above 0.5 and fall
        // back to 0.
        bleeding.pp.weight = 0f;
        // The same Mixer asset the drink test reads its WaterLowPass and Echo values from.
        Set(bleeding, "mixer", Resources.Load<AudioMixer>("Mixer"));
        (sick, evilFarm) = (Hidden("Sick PP"), Hidden("Evil Farm PP"));
        Build("Post Processing", g =>
        {
            control = g.AddComponent<postProcessingControlScript>();
            warp = g.AddComponent<Animator>();
            Set(control, "drunkPP", drunk);
            Set(control, "sickPP", sick);
            Set(control, "evilFarm", evilFarm);
            Set(control, "transitionSound", whoosh = Sound("Transition"));
            control.volume = g.AddComponent<PostProcessVolume>();
        });
    }

    // An item in the player's hand, as the pick-up leaves it.
    T Held<T>(string name) where T : Component
    {
        var item = new GameObject(name);
        var script = item.AddComponent<T>();
        var hands = newPlayerInteraction.instance;
        Set(hands, "playerHud", Hud);
        hands.inventory.Add(item);
        hands.currentItem = item;
        Hud.AddInventory();
        ((IUsable)script).OnEquip();
        return script;
    }

    [Fact]
    public void DrowsyFoodWakesThePlayerIntoRealityAfterASecond()
    {
        Player();
        // Held calls Hud.AddInventory, so the HUD is first given one icon slot carrying an
        // Animator.
        Hud.inventoryIcons = new[] { new GameObject("Slot").AddComponent<UnityEngine.UI.Image>() };
        Hud.inventoryIcons[0].gameObject.AddComponent<Animator>();
        PostProcessing();
        GameObject fake = new GameObject("Simulated Street"), real = Hidden("Real Street");
        Build("Focus Manager", g =>
        {
            var f = g.AddComponent<focusManagerScript>();
            Set(f, "simulationObjects", new[] { fake });
            Set(f, "realityObjects", new[] { real });
        });
        Host.Step();
        ExampleCharacterController.instance.isBrainwashed = true;

        var food = Held<edibleItemScript>("Drowsy Donut");
        food.drowziness = true;
        // Using the food counts one waking and starts the warp at once. The switch to reality
        // lands between 0.9 and 1.1 s, and the food is destroyed by then.
        food.Usage();
        Assert.Equal(1, Progress.woke);
        Assert.Contains("Warp", warp.firedTriggers);
        Assert.True(whoosh.isPlaying);
        Host.Seconds(0.9f);
        Assert.True(ExampleCharacterController.instance.isBrainwashed);
        Assert.True(fake.activeSelf);
        Assert.True(food == null);
        Host.Seconds(0.2f);
        Assert.False(ExampleCharacterController.instance.isBrainwashed);
        Assert.Equal((false, true), (fake.activeSelf, real.activeSelf));

        // Showing the simulated street again and calling InitializeSwitch before
        // TransitionToSimulation checks the way back, so after 1.1 s the player is brainwashed
        // again.
        fake.SetActive(true);
        focusManagerScript.instance.InitializeSwitch();
        control.TransitionToSimulation();
        Host.Seconds(1.1f);
        Assert.True(ExampleCharacterController.instance.isBrainwashed);
        Assert.True(fake.activeSelf);
        NoErrors();
    }

    [Fact]
    public void ADrinkMakesThePlayerDrunkWhileInvincibleAndItWearsOff()
    {
        Player();
        Hud.inventoryIcons = new[] { new GameObject("Slot").AddComponent<UnityEngine.UI.Image>() };
        Hud.inventoryIcons[0].gameObject.AddComponent<Animator>();
        PostProcessing();
        Host.Step();
        var mixer = Resources.Load<AudioMixer>("Mixer");

        var beer = Held<alcoholScript>("Beer");
        // The Use key is read from the Keybindings asset, so the press follows whatever key is
        // bound.
        KeyCode use = Resources.Load<Keybindings>("Keybindings").keybindingChecks.First(k => k.keybindingAction == KeybindingActions.Use).keyCode;
        Host.Press(use);
        Assert.True(drunk.activeSelf && Hud.invincible);
        Assert.True(beer == null);
        Host.Seconds(5f);
        // At 5 s the fade is above 0.5 and the mixer muffles and echoes. Invincibility ends by 16
        // s, and by 22 s the fade is back to 0 with the low-pass at 22000 or more.
        Assert.True(bleeding.pp.weight > 0.5f);
        Assert.True(mixer.GetFloat("WaterLowPass", out float muffled) && muffled < 5000f);
        Assert.True(mixer.GetFloat("Echo", out float echo) && echo > 0.5f);

        Host.Seconds(11f);
        Assert.False(Hud.invincible);
        Host.Seconds(6f);
        Assert.True(bleeding.pp.weight <= 0f);
        mixer.GetFloat("WaterLowPass", out float clear);
        Assert.True(clear >= 22000f);

        // A second drink after the first has worn off brings the effect back, so being drunk can
        // repeat.
        Held<alcoholScript>("Second Beer");
        Host.Press(use);
        Host.Seconds(5f);
        Assert.True(bleeding.pp.weight > 0.5f);
        NoErrors();
    }

    [Fact]
    public void SicknessAndTheEvilFarmShowTheirEffects()
    {
        Player();
        PostProcessing();
        Host.Step();
        control.Sick();
        Assert.True(sick.activeSelf);
        control.ToggleEvilFarm(true);
        Assert.True(evilFarm.activeSelf);
        control.ToggleEvilFarm(false);
        Assert.False(evilFarm.activeSelf);
    }

    simFXTriggerScript SimTrigger(bool toSim, bool toReality, out GameObject profile, out AudioSource gasp, out weaponSway sway)
    {
        Player();
        profile = new GameObject("Simulation Profile");
        gasp = Sound("gasp");
        sway = new GameObject("Player Flashlight").AddComponent<weaponSway>();
        var trigger = With<simFXTriggerScript>("Sim FX Trigger");
        (trigger.toSim, trigger.toReality, trigger.shouldGasp, trigger.onlyHappensOnce) = (toSim, toReality, true, true);
        Host.Step();
        return trigger;
    }

    [Fact]
    public void ARealityTriggerDropsTheSimulationLookOnce()
    {
        var trigger = SimTrigger(false, true, out GameObject profile, out AudioSource gasp, out weaponSway sway);
        // Sway starts at 1 so the reality trigger's change to 5 shows.
        sway.adjustmentSpeed = sway.intensity = 1f;

        Enter(trigger);
        Assert.False(profile.activeSelf);
        Assert.False(Cam.GetComponent<PSXEffects>().enabled);
        Assert.True(gasp.isPlaying);
        Assert.Equal((5f, 5f), (sway.adjustmentSpeed, sway.intensity));
        // The trigger acts only once, so showing the profile again and re-entering leaves it
        // shown.
        profile.SetActive(true);
        Enter(trigger);
        Assert.True(profile.activeSelf);
    }

    [Theory]
    [InlineData(true, false, false, 0.2f)]
    [InlineData(true, true, true, 5f)]
    [InlineData(false, false, true, 5f)]
    public void ASimulationTriggerNeedsExactlyOneDirection(bool toSim, bool toReality, bool profileHidden, float swaySpeed)
    {
        var trigger = SimTrigger(toSim, toReality, out GameObject profile, out _, out weaponSway sway);
        // The profile starts hidden in every row. Only toSim alone shows it and sets the sway
        // speed to 0.2. Both directions or neither take the reality path, which keeps it hidden
        // and sets 5, as the middle row (true, true) expects.
        profile.SetActive(false);

        Enter(trigger);
        Assert.Equal(profileHidden, !profile.activeSelf);
        Assert.Equal(swaySpeed, sway.adjustmentSpeed);
    }
}
