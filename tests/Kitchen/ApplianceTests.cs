/*
 * Checks the appliance controller and its power button against every kitchen appliance. Kitchen
 * sets the day, builds the farm, upgrades and appliances, and then builds the controller inactive.
 * Its appliance lists, indicator lights and sweep sounds are filled before it wakes, with the
 * button as its child. Powered reads one on-flag from each of the five appliances in a fixed
 * order: grill, fryer, soda, oven, warmer. Lit requires a light's on object to be shown and its
 * off object hidden. Tests compare both after pressing the button or calling Toggle.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.StandIn;
using Xunit;

// The power switch turns the kitchen's appliances on and off.
public class ApplianceTests : KitchenTest
{
    grilltopScript grill;
    fryerBasketScript fryer;
    drinkMachineScript soda;
    bakedGoodsButtonScript ovenButton;
    bakedGoodsOvenScript oven;
    hotdog_WarmerScript warmer;
    indicatorLightScript[] lights;
    applianceControlScript control;
    applianceButton button;

    void Kitchen(int day = 4, bool open = true)
    {
        // The day is set before anything is built; the day-three test expects the warmer to stay
        // off.
        progress.currentDay = day;
        Farm(open);
        Upgrades();
        (grill, fryer, soda, warmer) = (Grill(), Fryer(), DrinkMachine(), Warmer());
        (ovenButton, oven, _) = Oven();
        lights = new[] { Indicator("Grill"), Indicator("Fryer"), Indicator("Hotdogs") };
        // Build keeps the controller inactive until every field is set, so its start-up sees the
        // filled lists.
        control = Build("Appliance Control", go =>
        {
            var c = go.AddComponent<applianceControlScript>();
            Set(c, "grills", new[] { grill });
            Set(c, "fryers", new[] { fryer });
            Set(c, "drinkMachines", new[] { soda });
            Set(c, "bakingOven", ovenButton);
            Set(c, "hotdogs", warmer);
            Set(c, "indicator", lights);
            Set(c, "sweepSource", go.AddComponent<AudioSource>());
            Set(c, "sweepClips", new[] { Clip("Sweep Off"), Clip("Sweep On") });
            Build("Appliance Button", b => { b.AddComponent<Animator>(); b.AddComponent<AudioSource>(); b.AddComponent<applianceButton>(); }, go.transform);
        }).GetComponent<applianceControlScript>();
        button = control.GetComponentInChildren<applianceButton>();
        Host.Step();
    }

    static indicatorLightScript Indicator(string name) => Build(name + " Light", go =>
    {
        var light = go.AddComponent<indicatorLightScript>();
        Set(light, "indicatorOn", Off(name + " On"));
        Set(light, "indicatorOff", Spot(name + " Off", default));
    }).GetComponent<indicatorLightScript>();

    /// <summary>
    /// Both objects must agree, so a light with both on and off objects shown does not count as
    /// lit.
    /// </summary>
    static bool Lit(indicatorLightScript light) => Get<GameObject>(light, "indicatorOn").activeSelf && !Get<GameObject>(light, "indicatorOff").activeSelf;

    bool[] Powered() => new[] { grill.grillOn, fryer.isTurnedOn, soda.isTurnOn, ovenButton.isTurnedOn, warmer.isHot };

    [Fact]
    public void ThePowerSwitchTurnsTheKitchenOnAndOffDuringTheShift()
    {
        Kitchen();
        button.Interact();
        Assert.Equal(new[] { true, true, true, true, true }, Powered());
        Assert.All(lights, l => Assert.True(Lit(l)));
        Assert.True(button.GetComponent<Animator>().GetBool("Power"));

        // A press 0.4 s after the first is ignored. The next, 0.55 s after the first accepted
        // press, turns everything off, so the cooldown lies between 0.4 and 0.55 s.
        Host.Seconds(0.4f);
        button.Interact();
        Assert.True(control.appliancesEnabled);
        Host.Seconds(0.15f);
        button.Interact();
        Assert.Equal(new bool[5], Powered());
        Assert.All(lights, l => Assert.False(Lit(l)));
        Assert.False(button.GetComponent<Animator>().GetBool("Power"));
    }

    [Fact]
    public void OutsideTheShiftTheSwitchOnlyTellsWhenItWorks()
    {
        Kitchen(open: false);
        // With the farm closed the button only shows the localized shift message, checked in
        // English and German, and nothing is powered.
        Says("English", "Restaurant Management", "You can only turn on appliances during your shift", button.Interact);
        Says("German", "Restaurantmanagement", "Die Geräte können nur während deiner Schicht eingeschaltet werden.", button.Interact);
        Assert.Equal(new bool[5], Powered());
    }

    [Fact]
    public void DuringAssetContainmentTheSwitchWorksWithTheRestaurantClosed()
    {
        Kitchen(open: false);
        // Asset containment lets Toggle power every appliance even though the farm is closed.
        burgerFarmManager.instance.AssetContainment(true);
        control.Toggle();
        Assert.True(control.appliancesEnabled);
        Assert.Equal(new[] { true, true, true, true, true }, Powered());
    }

    [Fact]
    public void BeforeDayFourTheHotDogWarmerAndItsLightAreLeftOff()
    {
        Kitchen(day: 3);
        button.Interact();
        // On day 3 only the warmer and its light stay off.
        Assert.Equal(new[] { true, true, true, true, false }, Powered());
        Assert.Equal(new[] { true, true, false }, lights.Select(Lit));
    }

    [Fact]
    public void InEndlessModeTheFryerDrinksAndOvenWorkFromTheFirstDayWithoutPower()
    {
        // EndlessMode is saved before the build so that the appliances read it at start-up.
        FileBasedPrefs.SetInt("EndlessMode", 1);
        Kitchen(day: 0);
        var cookie = Item("Cookie(Clone)", "Untagged", typeof(MeshRenderer), typeof(bakedGoodsScript)).GetComponent<bakedGoodsScript>();
        Host.Step();
        Touch(Item("Fry Bag", "Equippable"), fryer.gameObject);
        Touch(Item("Empty Soft Drink", "Equippable"), soda.gameObject);
        Enter(oven.gameObject, cookie.gameObject);
        ovenButton.Interact();
        // After 50.1 s, the fryer's Interact leaves fryIndex at 5, a soft drink exists and the
        // cookie is cooked. No out-of-order sign is up, although the power was never turned on.
        Host.Seconds(50.1f);
        fryer.Interact();
        Assert.Equal((5, true, bakedGoodsScript.Levels.cooked), (hotTrayScript.instance.fryIndex, GameObject.Find("Soft Drink(Clone)") != null, cookie.levels));
        foreach (string sign in new[] { "Fryer", "Drinks", "Oven" }) Assert.Null(GameObject.Find("Out of Order Sign " + sign));
    }

    [Fact]
    public void TheButtonGuyRunsToTheShutOffPressesItAndRunsAway()
    {
        Kitchen();
        button.Interact();
        Host.Seconds(0.5f);
        // The shut-off point at x = 6 facing 90 degrees, and a run-away point at x = -10.
        Spot("Shutoff Source (1)", new Vector3(6f, 0f, 0f)).transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        Spot("Run Away Position", new Vector3(-10f, 0f, 0f));
        var guy = Build("Button Guy(Clone)", go =>
        {
            go.AddComponent<Animator>();
            go.AddComponent<NavMeshAgent>();
            go.AddComponent<buttonGuyScript>();
        });
        var anim = guy.GetComponent<Animator>();

        // After one second the guy is running; after two he has pressed Button once and turned to
        // face 90 degrees.
        Host.Seconds(1f);
        Assert.True(anim.GetBool("Run"));
        Assert.DoesNotContain("Button", anim.firedTriggers);
        Host.Seconds(1f);
        Assert.Equal(new[] { "Button" }, anim.firedTriggers);
        Assert.Equal(90f, guy.transform.eulerAngles.y, 2);

        // The animation events drive the rest: PressButton powers everything off and RunAway sends
        // him off, still present after 6 s and gone after 8 s.
        anim.RaiseAnimationEvent("PressButton");
        Assert.False(control.appliancesEnabled);
        Assert.Equal(new bool[5], Powered());

        anim.RaiseAnimationEvent("RunAway");
        Host.Seconds(6f);
        Assert.True(guy != null);
        Host.Seconds(2f);
        Assert.True(guy == null);
    }
}
