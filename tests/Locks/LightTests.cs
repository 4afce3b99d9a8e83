/*
 * Drives light switches, their fixtures and a breaker in the switch box through Interact and the
 * clock. Fixture and Switch build their objects through Build and return the component captured
 * inside the fill. Lit and Dark check the real light and both bulb objects together, so a
 * half-changed fixture counts as neither. The tests cover the flicker on switching, starting on,
 * killed lights, the twice-flickering enable, and a breaker being switched off and flipped back.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Light switches and their fixtures, and the breaker switches of the switch box.
public class LightTests : LockTest
{
    static lightFixtureScript Fixture(string name)
    {
        // Captured inside the fill, so the component comes back after Build has woken the object.
        lightFixtureScript fixture = null;
        Build(name, go =>
        {
            fixture = go.AddComponent<lightFixtureScript>();
            Set(fixture, "lightsOn", Child(go, "Lit Bulb"));
            Set(fixture, "lightsOff", Child(go, "Dark Bulb"));
            Set(fixture, "light", Child(go, "Light").AddComponent<Light>());
            Set(fixture, "buzz", Sound(go, "Buzz"));
        });
        return fixture;
    }

    /// <summary>
    /// All three must agree: light enabled, lit bulb active, dark bulb inactive. Dark checks the
    /// exact opposite, so asserting Dark is stricter than asserting not Lit.
    /// </summary>
    static bool Lit(lightFixtureScript f)
        => Get<Light>(f, "light").enabled && Get<GameObject>(f, "lightsOn").activeSelf && !Get<GameObject>(f, "lightsOff").activeSelf;

    static bool Dark(lightFixtureScript f)
        => !Get<Light>(f, "light").enabled && !Get<GameObject>(f, "lightsOn").activeSelf && Get<GameObject>(f, "lightsOff").activeSelf;

    static lightSwitchScript Switch(params lightFixtureScript[] fixtures)
    {
        lightSwitchScript light = null;
        Build("Light Switch", go =>
        {
            go.AddComponent<Animator>();
            Sound(go, "Click");
            light = go.AddComponent<lightSwitchScript>();
            // The fixtures array itself is stored; the switch drives every fixture in it.
            Set(light, "lightFixtures", fixtures);
        });
        return light;
    }

    [Fact]
    public void ALightSwitchLightsItsDarkFixturesAfterTheFlickerAndPutsThemOut()
    {
        Game();
        lightFixtureScript a = Fixture("Lamp A"), b = Fixture("Lamp B");
        lightSwitchScript light = Switch(a, b);
        Host.Step();
        Assert.True(Dark(a) && Dark(b));

        light.Interact();
        Host.Seconds(0.5f);
        // A second press half a second into the flicker still leaves both fixtures lit a second
        // later.
        light.Interact();
        Host.Seconds(1.0f);
        Assert.True(Lit(a) && Lit(b));
        Assert.True(light.GetComponent<Animator>().GetBool("Toggle"));

        // Switching off needs no wait: both go dark at once.
        light.Interact();
        Assert.True(Dark(a) && Dark(b));
        Assert.False(light.lightsEnabled);
    }

    [Fact]
    public void ASwitchSetToStartOnLightsItsFixturesAtStart()
    {
        Game();
        lightFixtureScript a = Fixture("Lamp A"), b = Fixture("Lamp B");
        lightSwitchScript light = Switch(a, b);
        // Set before any step, so it takes effect when the switch starts.
        light.startOn = true;
        Host.Seconds(1.5f);

        Assert.True(Lit(a) && Lit(b));
        Assert.True(light.lightsEnabled && light.GetComponent<Animator>().GetBool("Toggle"));
        Assert.False(Shown(Note).open);
    }

    [Theory]
    [InlineData("English", "Lights", "It won't budge! Use your flashlight")]
    [InlineData("Korean", "조명", "꿈쩍도 안 합니다! 손전등을 사용하세요.")]
    public void KilledLightsCannotBeSwitchedAndPointToTheFlashlight(string language, string title, string text)
    {
        Game(language);
        lightFixtureScript lamp = Fixture("Lamp");
        lightSwitchScript light = Switch(lamp);
        Host.Step();
        light.Interact();
        Host.Seconds(1.5f);

        // With true, the killed lights stay dark when pressed, and the press shows the flashlight
        // hint.
        light.KillLights(true);
        light.Interact();

        Assert.True(Dark(lamp));
        Assert.Equal((title, text, true), Shown(Note));
    }

    [Fact]
    public void LightsKilledForAMomentLeaveTheSwitchUsable()
    {
        Game();
        lightFixtureScript lamp = Fixture("Lamp");
        lightSwitchScript light = Switch(lamp);
        Host.Step();
        light.Interact();
        Host.Seconds(1.5f);

        // With false, the lamp goes dark, but a press relights it within a second and shows no
        // message.
        light.KillLights(false);
        Assert.True(Dark(lamp));
        light.Interact();
        Host.Seconds(1f);

        Assert.False(Shown(Note).open);
        Assert.True(Lit(lamp));
        Assert.True(light.lightsEnabled && light.GetComponent<Animator>().GetBool("Toggle"));
    }

    [Fact]
    public void EnabledLightsFlickerTwiceAndStayOn()
    {
        Game();
        lightFixtureScript lamp = Fixture("Lamp");
        Host.Step();

        lamp.EnableLights();
        var seen = new List<bool>();
        for (int i = 0; i < 90; i++)
        {
            Host.Step();
            // Records only changes of Lit over 90 steps; on, off, on, off, on means two flickers
            // ending lit.
            if (seen.Count == 0 || seen[^1] != Lit(lamp)) seen.Add(Lit(lamp));
        }

        Assert.Equal(new[] { true, false, true, false, true }, seen);
        Assert.True(Lit(lamp));
        // Takes effect without a step.
        lamp.KillLighting();
        Assert.True(Dark(lamp));
    }

    [Fact]
    public void ABreakerSwitchGoesOffAndIsFlippedBackOnOnce()
    {
        Game();
        electricSwitchScript breaker = null;
        switchboxScript box = Build("Switch Box", go =>
        {
            var sb = go.AddComponent<switchboxScript>();
            Set(sb, "renderer", go.AddComponent<MeshRenderer>());
            Set(sb, "powerOnSource", Source(go, "Power On"));
            Build("Breaker", b => { Source(b, "Flip"); breaker = b.AddComponent<electricSwitchScript>(); }, go.transform);
        }).GetComponent<switchboxScript>();
        Host.Step();
        // The rotation after the first step is the breaker's on position.
        Quaternion on = breaker.transform.rotation;

        breaker.SwitchOff();
        Assert.Equal((5, false), (box.toggledSwitches, breaker.isToggled));
        // Local y is near 285 degrees, so subtracting 360 gives -75, compared to 3 decimal places.
        Assert.Equal(-75f, breaker.transform.localEulerAngles.y - 360f, 3);

        breaker.Interact();
        // The two presses together raise the count only to 6, restore the on rotation and play a
        // single flip sound.
        breaker.Interact();
        Assert.Equal((6, true), (box.toggledSwitches, breaker.isToggled));
        Assert.Equal(on, breaker.transform.rotation);
        Assert.Single(breaker.GetComponent<AudioSource>().played);
    }
}
