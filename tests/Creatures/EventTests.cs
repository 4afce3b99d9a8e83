/*
 * Drives the restaurant's event system through a fully built kitchen. Restaurant spawns the event
 * system, the infraction board, the farm and the props the events here touch, opens the farm and
 * steps once. Each test then starts an event, advances time or acts on the prop that should end
 * it, and checks the outcome through two shared readouts. Task is the on-screen task label, and
 * Succeeded requires the event to be over, its sound played and no strike given. Theories save
 * upgrade values or seed the random generator before acting, so timings and draws are fixed.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using Events = eventSystemScript.Events;

// The restaurant's events, from their start to the prop that ends them.
public class EventTests : CreatureTest
{
    /// <summary>
    /// Every one of these fields is assigned only in Restaurant, so each test must call it before
    /// touching them.
    /// </summary>
    eventSystemScript events;
    dailyInfractionBoardScript board;
    burgerFarmManager farm;
    trashSystemScript bin;
    toiletClogEventScript clog;
    applianceButton power;
    sprinklerSystemScript sprinklers;
    grillFireEvent grill;

    // The BurgerFarm kitchen with the event system and every prop its events use.
    void Restaurant(string language = "English")
    {
        // The language passed here is what the localized theories compare task labels and popup
        // text against.
        Progress(language);
        farm = Farm();
        board = Board();
        // The event system's own AudioSource is the one Succeeded checks for having played.
        events = Spawn<eventSystemScript>("Event System", Vector3.zero, typeof(AudioSource));
        Spawn<restaurantUpgradeSystem>("Upgrade System", Vector3.zero);
        bin = Spawn<trashSystemScript>("Trash Collection", new Vector3(4, 0, 0), typeof(BoxCollider));
        // A bare position marker; the rat test checks that the rat is no longer at this point
        // after one second.
        new GameObject("Customer Spawn (1)").transform.position = new Vector3(-6, 0, 0);
        clog = Spawn<toiletClogEventScript>("Toilet", new Vector3(0, 0, 8));
        var appliances = Spawn<applianceControlScript>("Appliances", Vector3.zero);
        // Set writes private serialized fields by reflection, filling what the scene would
        // otherwise assign to the controller.
        Set(appliances, "bakingOven", new GameObject("Oven").AddComponent<bakedGoodsButtonScript>());
        Set(appliances, "hotdogs", new GameObject("Hotdogs").AddComponent<hotdog_WarmerScript>());
        power = Spawn<applianceButton>("Power", Vector3.zero, typeof(Animator), typeof(AudioSource));
        // The power button is parented under the appliance controller; the fire test that cuts the
        // power presses this button.
        power.transform.SetParent(appliances.transform);
        sprinklers = Spawn<sprinklerSystemScript>("Sprinklers", Vector3.zero, typeof(Animator));
        grill = Spawn<grillFireEvent>("Grill", Vector3.zero);
        // Opening the farm and then stepping once lets every spawned component run its start-up
        // before any event begins.
        farm.isOpen = true;
        Host.Step();
    }

    /// <summary>
    /// Reads the event system's private timer task label, which the tests expect to be empty once
    /// an event is over.
    /// </summary>
    string Task => Get<TextMeshProUGUI>(events, "timerTaskName").text;

    /// <summary>
    /// All three must hold. A timed-out event is also inactive, but it leaves a strike on the
    /// board, so it never counts as success.
    /// </summary>
    bool Succeeded => !events.eventActive && Played(events.GetComponent<AudioSource>()) && board.strikeIndex == 0;

    [Theory]
    [InlineData("English", "Take out the trash near the back door!", 0, "0:40")]
    [InlineData("Spanish", "Saca la basura que hay junto a la puerta de atrás", 1, "1:10")]
    public void AnEventLeftForFortySecondsOrSeventyWithTheTimerUpgradeGivesAnInfractionAndAStrike(string language, string task, int timerUpgrade, string time)
    {
        // Saved before the build so the event system sees it: each level adds 30 s, so 0 shows
        // 0:40 and 1 shows 1:10.
        FileBasedPrefs.SetInt("upgrade_event1", timerUpgrade);
        Restaurant(language);
        events.StartEvent(Events.trash);
        // One step so the timer and task labels are drawn before they are read.
        Host.Step();
        Assert.Equal(time, Get<TextMeshProUGUI>(events, "timerText").text);
        Assert.Equal(task, Task);
        // Half a second short of the limit (39.5 s with no upgrade, 69.5 s with one), so no strike
        // has been given yet.
        Host.Seconds(39.5f + 30 * timerUpgrade);
        Assert.Equal(0, board.strikeIndex);
        // One more second passes the limit (40.5 s or 70.5 s). That records one strike and one
        // daily infraction, plays the strike sound and clears the task.
        Host.Seconds(1f);
        Assert.Equal(1, board.strikeIndex);
        Assert.Equal(1, farm.dailyInfractions);
        Assert.True(Played(Sound(events, "strike")));
        Assert.Equal("", Task);
        Assert.False(events.eventActive);
    }

    [Fact]
    public void TheTrashEventEndsWhenEveryLooseBagIsInTheBin()
    {
        Restaurant();
        events.StartEvent(Events.trash);
        // Three seconds gives the event time to put its bags out; two to four bags are accepted.
        Host.Seconds(3);
        trashbagScript[] bags = Object.FindObjectsOfType<trashbagScript>();
        Assert.InRange(bags.Length, 2, 4);
        // A bag parented to the player counts as carried, so entering the bin while held leaves
        // trashIndex at 0.
        bags[0].transform.SetParent(Player().transform);
        Enter(bin, bags[0]);
        Assert.Equal(0, bin.trashIndex);
        // Once the bag is dropped, every bag entering the bin is counted, and the last one ends
        // the event and destroys the bags.
        bags[0].transform.SetParent(null);
        foreach (trashbagScript bag in bags) Enter(bin, bag);
        Host.Step();
        Assert.True(Succeeded);
        // Unity's overloaded == reports a destroyed object as null, which is how destruction is
        // checked here and in the tests below.
        Assert.All(bags, b => Assert.True(b == null));
        Assert.Equal("", Task);
    }

    [Fact]
    public void TheRatEventEndsWhenTheKilledRatIsThrownAway()
    {
        Restaurant();
        // A separate trash can with a collider, into which the killed rat is thrown.
        var trash = Spawn<trashDestroyScript>("Trash Can", Vector3.zero, typeof(AudioSource), typeof(BoxCollider));
        events.StartEvent(Events.rat);
        Assert.Equal("Find and dispose of the live rat in the restaurant!", Task);
        // The event instantiates the rat, which is found by its clone name.
        var rat = GameObject.Find("Ratburg(Clone)").GetComponent<ratbertScript>();
        Host.Seconds(1);
        Assert.NotEqual(new Vector3(-6, 0, 0), rat.transform.position);
        // A hit given as (0,2,0) leaves the rat alive, while (0,3,0) kills it, so the killing
        // threshold lies between the two.
        Host.Collide(rat.gameObject, trash.GetComponent<Collider>(), rat.transform.position, new Vector3(0, 2, 0));
        Assert.False(rat.dead);
        Host.Collide(rat.gameObject, trash.GetComponent<Collider>(), rat.transform.position, new Vector3(0, 3, 0));
        Assert.True(rat.dead);
        // The dead rat entering the trash can is destroyed, and that ends the event.
        Enter(trash, rat);
        Host.Step();
        Assert.True(rat == null);
        Assert.True(Succeeded);
    }

    [Fact]
    public void AFloodedToiletIsFixedByPlungingIt()
    {
        Restaurant();
        events.StartEvent(Events.toilet);
        // brokeFX is the water effect; it stays active until the clog is cleared.
        GameObject water = Get<GameObject>(clog, "brokeFX");
        Assert.True(water.activeSelf);
        int plunges = 0;
        // Plunges until the water is gone, capped at 10 so a toilet that never clears fails the
        // range check instead of looping; 3 to 6 plunges are accepted.
        while (water.activeSelf && plunges < 10) { clog.Interact(); plunges++; }
        Assert.InRange(plunges, 3, 6);
        Assert.True(Played(Sound(clog, "flush")));
        Assert.True(Succeeded);
    }

    [Fact]
    public void TheSprinklersPutTheGrillFireOutInFiveSecondsForTheAchievement()
    {
        Restaurant();
        events.StartEvent(Events.grillfire);
        // The grill fire leaves the appliances powered; this test stops it with the sprinklers
        // rather than the power switch.
        Assert.True(applianceControlScript.instance.appliancesEnabled);
        Assert.Equal("The grill is on fire! Turn the appliances off!", Task);
        sprinklers.Interact();
        // The fire survives 4.5 s of spray and is out by 5.1 s, which also clears the grill's Fire
        // animator flag and unlocks the grill-fire achievement.
        Host.Seconds(4.5f);
        Assert.True(grill.isBurning);
        Host.Seconds(0.6f);
        Assert.False(grill.isBurning);
        Assert.False(Get<Animator>(grill, "anim").GetBool("Fire"));
        Assert.True(Succeeded);
        Assert.Contains("ACH_Grillfire", Steamworks.SteamUserStats.achieved);
    }

    [Fact]
    public void TurningTheAppliancesOffPutsTheFireOutWithoutTheAchievement()
    {
        Restaurant();
        events.StartEvent(Events.grillfire);
        // The fire burns for 0.6 s before the power is cut.
        Host.Seconds(0.6f);
        power.Interact();
        Assert.False(applianceControlScript.instance.appliancesEnabled);
        // With the power off, 5.1 s puts the fire out, but no achievement is unlocked on this
        // path.
        Host.Seconds(5.1f);
        Assert.False(grill.isBurning);
        Assert.True(Succeeded);
        Assert.Empty(Steamworks.SteamUserStats.achieved);
    }

    [Theory]
    [InlineData("English", "Water Conservation", "There's no more water left for today")]
    [InlineData("Spanish", "Conservación de agua", "Hoy ya no queda nada de agua.")]
    public void TheSprinklersRunOnFifteenSecondsOfWater(string language, string title, string text)
    {
        Restaurant(language);
        // The popup is created before acting so the out-of-water message has somewhere to be
        // shown.
        var popup = Popup();
        sprinklers.Interact();
        Assert.True(sprinklers.sprinklersEnabled);
        // After 14.9 s the sprinklers are still running; 0.2 s more passes 15 s and shuts them
        // off, with every particle system stopped.
        Host.Seconds(14.9f);
        Assert.True(sprinklers.sprinklersEnabled);
        Host.Seconds(0.2f);
        Assert.False(sprinklers.sprinklersEnabled);
        Assert.All(Get<ParticleSystem[]>(sprinklers, "particles"), p => Assert.False(p.isPlaying));
        // A press after the water has run out leaves them off and opens the localized
        // water-conservation popup.
        sprinklers.Interact();
        Assert.False(sprinklers.sprinklersEnabled);
        Assert.Equal((title, text, true), Shown(popup));
    }

    // Seed 3 waits 67 s and draws the rat event; seed 2 waits 45 s and draws the empty fifth.
    [Theory]
    [InlineData(3, true)]
    [InlineData(2, false)]
    public void TheAutopilotDrawsAnEventFortyToSixtyNineSecondsAfterTheLast(int seed, bool drawn)
    {
        Restaurant();
        // Seeding just before the system starts fixes the delay and the draw that follow.
        Random.InitState(seed);
        events.StartEventSystem();
        // Nothing is active at 39.9 s, since the shortest delay is 40 s; by 69.9 s every possible
        // delay has passed, so the result depends only on the draw.
        Host.Seconds(39.9f);
        Assert.False(events.eventActive);
        Host.Seconds(30f);
        Assert.Equal(drawn, events.eventActive);
        // An empty draw leaves the task label blank as well as no event active.
        Assert.Equal(drawn, Task != "");
    }

    [Fact]
    public void ARandomEventIsAlwaysOneOfTheFourAndNeverACountdownWithNothingToDo()
    {
        Restaurant();
        Random.InitState(1);
        var drawn = new System.Collections.Generic.HashSet<Events>();
        for (int n = 0; n < 20; n++)
        {
            // Events.random must resolve to a concrete event with a task; FinishEvent(true) and a
            // step end each draw before the next one.
            events.StartEvent(Events.random);
            Host.Step();
            Assert.NotEqual(Events.random, events.events);
            Assert.NotEqual("", Task);
            drawn.Add(events.events);
            events.FinishEvent(true);
            Host.Step();
        }
        // Over 20 draws with seed 1, all four concrete events come up.
        Assert.Equal(4, drawn.Count);
    }

    [Theory]
    [InlineData(true, false)]
    [InlineData(false, true)]
    public void NoEventsComeOnTheEvilFarmOrInEndlessMode(bool evil, bool endless)
    {
        Restaurant();
        farm.isEvilFarm = evil;
        farm.EndlessMode = endless;
        events.StartEventSystem();
        // 140 s covers two of the longest 69 s delays, yet no event starts.
        Host.Seconds(140);
        Assert.False(events.eventActive);
        // On the evil farm eventSystemAuto stays set even though nothing starts; in endless mode
        // it reads false.
        Assert.Equal(evil, events.eventSystemAuto);
    }

    [Fact]
    public void TheSwitchboxEventEndsWhenAllSixSwitchesAreBackOn()
    {
        Restaurant();
        // A toilet event is started only so that an event is active; the switchbox and its six
        // switches are then built by hand.
        events.StartEvent(Events.toilet);
        var box = Spawn<switchboxScript>("Switchbox", Vector3.zero, typeof(restaurantEventSystem));
        var switches = Enumerable.Range(0, 6).Select(i => Spawn<electricSwitchScript>("Switch " + i, Vector3.zero, typeof(AudioSource))).ToArray();
        foreach (var s in switches) s.transform.SetParent(box.transform);
        // The six switches are placed in the box's private eSwitch array.
        Set(box, "eSwitch", switches);
        Host.Step();
        // StartPanic must turn at least one switch off and mark both the box and the event active.
        box.StartPanic();
        Assert.Contains(switches, s => !s.isToggled);
        Host.Step();
        Assert.True(box.isActive && events.eventActive);
        // One Interact on each switch brings the box back: it goes inactive, shows its on
        // material, plays the power-on sound and finishes the event.
        foreach (var s in switches) s.Interact();
        Host.Step();
        Assert.False(box.isActive);
        Assert.Equal(Get<Material>(box, "signOn"), Get<MeshRenderer>(box, "renderer").sharedMaterial);
        Assert.True(Played(Sound(box, "powerOnSource")));
        Assert.True(Succeeded);
    }

    [Fact]
    public void AToiletClogIsFixedAfterFiveToElevenPlunges()
    {
        Restaurant();
        events.StartEvent(Events.toilet);
        var tes = Spawn<toiletEventScript>("Toilets", Vector3.zero, typeof(restaurantEventSystem));
        // Two toilets, each with its own AudioSource, are filled in and linked back to the event
        // script.
        var toilets = Enumerable.Range(0, 2).Select(i => new GameObject("Toilet " + i, typeof(AudioSource)).AddComponent<toilet>()).ToArray();
        foreach (var t in toilets) { Fill(t); Set(t, "tes", tes); }
        Set(tes, "toilets", toilets.Select(t => t.gameObject).ToArray());
        Set(tes, "res", tes.GetComponent<restaurantEventSystem>());
        Host.Step();
        // ClogToilets must leave exactly one toilet unfixed; Single fails if none or both are.
        tes.ClogToilets();
        toilet clogged = toilets.Single(t => !t.isFixed);
        int plunges = 0;
        // Capped at 20 plunges; 5 to 11 are accepted, after which the event script is inactive and
        // the shared event is finished.
        while (!clogged.isFixed && plunges < 20) { clogged.Interact(); plunges++; }
        Assert.InRange(plunges, 5, 11);
        Assert.False(tes.isActive);
        Assert.True(Succeeded);
    }

    [Fact]
    public void TheOldTrashEventEndsWhenItsBagsAreInTheBin()
    {
        Restaurant();
        events.StartEvent(Events.toilet);
        var tes = Spawn<trashEventScript>("Trash Event", Vector3.zero, typeof(restaurantEventSystem));
        Set(tes, "res", tes.GetComponent<restaurantEventSystem>());
        var can = Spawn<trashCollectionScript>("Dumpster", Vector3.zero, typeof(BoxCollider));
        Set(can, "tes", tes);
        Host.Step();
        tes.StartTrash();
        // Three seconds after StartTrash, three to five bags are expected.
        Host.Seconds(3);
        var bags = GameObject.FindObjectsOfType<trashbagScript>();
        Assert.InRange(bags.Length, 3, 5);
        // Every bag except the first goes in and the event stays active; the last bag in ends it.
        foreach (var bag in bags.Skip(1)) Enter(can, bag);
        Host.Step();
        Assert.True(tes.isActive);
        Enter(can, bags[0]);
        Host.Step();
        Assert.False(tes.isActive);
        Assert.True(Succeeded);
    }
}
