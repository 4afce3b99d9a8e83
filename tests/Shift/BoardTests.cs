/*
 * Checks the restaurant's boards and bonus duties. The daily board joins infraction lines, lights
 * one icon per strike, counts customers and income, and turns the farm evil when three strikes
 * land while open. The older orderStrikeScript moves antagonistAI between peek, teleport and
 * slasher as strikes rise and fall. Duties builds three duty sources and the duty manager under a
 * fixed random seed, so the duties picked repeat for each seed. Each duty is crossed off once, and
 * finishing all of them pays a bonus of 10. The bin and the clock-out reminder are checked for
 * what they accept and what they ignore.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The daily infraction board, the older strike board and the bonus duties.
public class BoardTests : RestaurantTest
{
    /// <summary>
    /// Set by Duties; tests that never call it leave both fields null.
    /// </summary>
    dutyManagerScript duties;
    TMPro.TextMeshProUGUI dutyList;

    void Duties(int seed)
    {
        // Seeding before anything is built makes the duty picks repeatable for a given seed.
        Random.InitState(seed);
        // The trash and delivery duties are given the points, made by At, where their items spawn;
        // the rat duty gets two traps.
        Build("Lobby Trash Duty", go => Set(go.AddComponent<duty_LobbyTrash>(), "trashSpawnPos", new[] { At("Trash Spot", 3f, 3f) }));
        Build("Rat Trap Duty", go => Set(go.AddComponent<duty_ratTraps>(), "ratTraps", new[] { Trap("Trap 1"), Trap("Trap 2") }));
        Build("Delivery Duty", go => Set(go.AddComponent<duty_deliveries>(), "deliverySpawn", new[] { At("Back Door Spot 1", 9f), At("Back Door Spot 2", 10f) }));
        dutyList = Label("Duty List");
        duties = Build("Duty Board", go =>
        {
            go.AddComponent<AudioSource>();
            var d = go.AddComponent<dutyManagerScript>();
            Set(d, "dutyReadouts", dutyList);
            Set(d, "completeSound", Sound("Complete"));
        }).GetComponent<dutyManagerScript>();
    }

    /// <summary>
    /// Each trap has three renderers: its own, Set Trap and Snapped Bits. The tests watch only the
    /// first.
    /// </summary>
    static GameObject Trap(string name) => Build(name, go =>
    {
        go.AddComponent<AudioSource>();
        Set(go.AddComponent<mouseTrapScript>(), "mesh", new[] { go.AddComponent<MeshRenderer>(), Add<MeshRenderer>("Set Trap"), Add<MeshRenderer>("Snapped Bits") });
    });

    [Fact]
    public void TheBoardListsInfractionsStrikesCustomersAndTakings()
    {
        Restaurant(day: 1);
        Open();
        board.AddInfractions("• Took too long on a lobby order");
        board.AddInfractions("• Wrong type of food given to lobby customer");
        // Lines are joined with newlines, and each line adds one to dailyInfractions, so two lines
        // give 2.
        Assert.Equal("• Took too long on a lobby order\n• Wrong type of food given to lobby customer", infractions.text);
        Assert.Equal(2, farm.dailyInfractions);

        board.AddStrike();
        board.AddStrike();
        // Strikes light icons from the left, so two strikes light the first two of three.
        Assert.Equal(new[] { true, true, false }, board.infractionIcons.Select(i => i.activeSelf));
        board.RemoveStrike();
        Assert.Equal(new[] { true, false, false }, board.infractionIcons.Select(i => i.activeSelf));

        farm.dailyMoneyTotal = 17;
        board.AddCustomerServed();
        board.AddDailyIncome();
        Assert.Equal("1", served.text);
        // AddDailyIncome shows dailyMoneyTotal with a dollar sign, so 17 becomes $17.
        Assert.Equal("$17", income.text);

        // From one strike, two more reach three, and with the restaurant open the farm turns evil
        // within 0.6 s.
        board.AddStrike();
        board.AddStrike();
        Host.Seconds(0.6f);
        Assert.True(farm.isEvilFarm);
        Assert.True(Shows("Demonic Happy(Clone)"));
        NoErrors();
    }

    [Fact]
    public void StrikesStopAtThreeAndTurnNothingEvilWhileClosed()
    {
        Restaurant();
        // Four strikes stop at three and four removals stop at zero, so strikeIndex stays in 0 to
        // 3. Open was never called, so the farm stays normal.
        for (int i = 0; i < 4; i++) board.AddStrike();
        Host.Seconds(0.6f);
        Assert.Equal(3, board.strikeIndex);
        Assert.False(farm.isEvilFarm);
        for (int i = 0; i < 4; i++) board.RemoveStrike();
        Assert.Equal(0, board.strikeIndex);
        Assert.All(board.infractionIcons, i => Assert.False(i.activeSelf));
    }

    [Fact]
    public void TheOlderStrikeBoardFinesTwoAndRousesHappyFromDayThree()
    {
        // Day 3 lets the strike board rouse Happy, and the 5 in Money is what the fines are taken
        // from.
        FileBasedPrefs.SetInt("CurrentDay", 3);
        FileBasedPrefs.SetFloat("Money", 5f);
        var ai = Off("Evil Happy").AddComponent<antagonistAI>();
        var burgers = new[] { new GameObject("Burger 1"), new GameObject("Burger 2"), new GameObject("Burger 3") };
        var probe = Off("Light Probe");
        var strikes = Build("Strike Board", go =>
        {
            go.AddComponent<AudioSource>();
            var s = go.AddComponent<orderStrikeScript>();
            Set(s, "burgerStrikes", burgers);
            Set(s, "evilHappy", ai);
            Set(s, "lightProbes", new[] { probe });
        }).GetComponent<orderStrikeScript>();
        Host.Step();
        strikes.AddStrike();
        // One strike sets peek and two set teleport; removing one steps back to peek.
        Assert.Equal(antagonistAI.States.peek, ai.behavior);
        strikes.AddStrike();
        Assert.Equal(antagonistAI.States.teleport, ai.behavior);
        Assert.Equal(new[] { true, true, false }, burgers.Select(b => b.activeSelf));
        strikes.RemoveStrike();
        Assert.Equal(new[] { true, false, false }, burgers.Select(b => b.activeSelf));
        Assert.Equal(antagonistAI.States.peek, ai.behavior);
        // Three more adds pass three, but strikeIndex stays at 3 with slasher set, the light probe
        // on and every burger lit.
        for (int i = 0; i < 3; i++) strikes.AddStrike();
        Assert.Equal(3, strikes.strikeIndex);
        Assert.Equal(antagonistAI.States.slasher, ai.behavior);
        Assert.True(probe.activeSelf);
        Assert.All(burgers, b => Assert.True(b.activeSelf));
        // Money falls from 5 to 1 over these strikes.
        Assert.Equal(1f, FileBasedPrefs.GetFloat("Money", 0f));
    }

    // Seed 10 picks all three duties.
    [Fact]
    public void DutiesArePickedDoneOneByOneAndPaidAtClockOut()
    {
        Duties(seed: 10);
        Restaurant();
        // The bin gets one sound to play when it takes something.
        var bin = Build("Trash Bin", go => Set(go.AddComponent<trashDestroyScript>(), "sounds", new[] { Clip("Thud") }));
        Host.Step();
        Assert.Equal(3, duties.totalDuties);
        Assert.Contains("- Pick up and dispose of trash in lobby", dutyList.text);

        // Each trash item spawned by the lobby duty is pushed into the bin by sending its collider
        // to OnTriggerEnter.
        foreach (var trash in Object.FindObjectsOfType<trashItemScript>()) bin.SendMessage("OnTriggerEnter", Collider(trash));
        Host.Step();
        Assert.DoesNotContain("trash", dutyList.text);
        // Crossing off one duty opens the popup with the crossed-off message.
        Assert.Equal(("Bonus Objectives", "An item has been crossed off your list!", true), Shown(popup));
        foreach (var trap in Object.FindObjectsOfType<mouseTrapScript>()) trap.Interact();
        var shelves = Add<BoxCollider>("Indoor Shelves");
        var boxes = Object.FindObjectsOfType<duty_deliveryBox>();
        // The first box entering twice still leaves deliveries on the list, so each box counts
        // only once.
        for (int i = 0; i < 2; i++) boxes[0].SendMessage("OnTriggerEnter", shelves);
        Assert.Contains("deliveries", dutyList.text);
        boxes[1].SendMessage("OnTriggerEnter", shelves);
        // The crossed-off duties leave empty lines behind, so three duties leave three newlines.
        Assert.Equal("\n\n\n", dutyList.text);
        Assert.True(duties.finishedAllDuties);

        Open();
        // With one second left and 1.5 s passed the shift is over, so ClockOut pays the bonus
        // shown as $10.00 and empties the list.
        farm.shiftTimer = 1f;
        Host.Seconds(1.5f);
        clock.ClockOut();
        Assert.Equal("$10.00", Money.text);
        Assert.Equal(("Bonus Objectives", "You finished all tasks! Here's your bonus-", true), Shown(popup));
        Assert.Equal("", dutyList.text);
        NoErrors();
    }

    [Theory]
    [InlineData("English", "Bonus Objectives", "An item has been crossed off your list!", "You finished all tasks! Here's your bonus-")]
    [InlineData("Polish", "Dodatkowe cele", "Przedmiot został wykreślony z twojej listy.", "Wszystkie zadania wykonane! Oto twój bonus...")]
    public void EachDutyIsCrossedOffOnceAndTheBonusComesWithTheLast(string language, string title, string crossedOff, string bonus)
    {
        Duties(seed: 10);
        Restaurant();
        progress.language = language;
        duties.SatisfyDuty("- Pick up and dispose of trash in lobby", dutyManagerScript.Duties.pickup_trash);
        Assert.Equal((title, crossedOff, true), Shown(popup));
        popup.CloseNotification();
        // A repeated trash satisfy and the unpicked graffiti duty open no popup. Only the first
        // trash satisfy counted, taking totalDuties from 3 to 2.
        duties.SatisfyDuty("- Pick up and dispose of trash in lobby", dutyManagerScript.Duties.pickup_trash);
        duties.SatisfyDuty("- Clean graffiti", dutyManagerScript.Duties.clean_graffiti);
        Assert.False(popup.isOn);
        Assert.Equal(2, duties.totalDuties);
        duties.SatisfyDuty("- Pick up and reset rat traps around exterior", dutyManagerScript.Duties.reset_traps);
        duties.SatisfyDuty("- Move deliveries near back door to indoor shelves", dutyManagerScript.Duties.move_deliveries);
        // With every picked duty crossed off, ClearBoard shows the bonus message and currency ends
        // at 10.
        duties.ClearBoard();
        Assert.Equal((title, bonus, true), Shown(popup));
        Assert.Equal(10, progress.currency);
    }

    [Fact]
    public void NoDutiesAreSetOnceTheDayIsWorked()
    {
        // hasWorked is set before the duties are built, so none is picked, no trash spawns, and
        // ClearBoard pays nothing and opens no popup.
        progress.hasWorked = 1;
        Duties(seed: 10);
        Restaurant();
        Assert.Equal(0, duties.totalDuties);
        Assert.Empty(Object.FindObjectsOfType<trashItemScript>());
        duties.ClearBoard();
        Assert.Equal(0, progress.currency);
        Assert.False(popup.isOn);
    }

    [Fact]
    public void RatTrapsAreSnappedForTheDutyAndResetOneByOne()
    {
        Duties(seed: 1);
        Restaurant();
        var traps = Object.FindObjectsOfType<mouseTrapScript>();
        Assert.True(traps[0].GetComponent<MeshRenderer>().enabled);
        // Interacting with a trap hides its main renderer and raises trapCount to 1, while rat
        // traps stays on the list.
        traps[0].Interact();
        Assert.False(traps[0].GetComponent<MeshRenderer>().enabled);
        Assert.Equal(1, duty_ratTraps.instance.trapCount);
        Assert.Contains("rat traps", dutyList.text);

        var rat = new GameObject("Rat");
        var trap = Build("Rat Trap", go => Set(go.AddComponent<ratTrapScript>(), "rat", rat)).GetComponent<ratTrapScript>();
        // ratTrapScript is a separate trap: snapping shows the rat and resetting hides it, after
        // which rat traps is off the list.
        trap.SnapTrap();
        Assert.True(trap.trapSet && rat.activeSelf);
        trap.ResetTrap();
        Assert.False(trap.trapSet || rat.activeSelf);
        Assert.DoesNotContain("rat traps", dutyList.text);
    }

    [Fact]
    public void TheBinTakesLooseFoodAndTrashButNothingHeld()
    {
        var bin = Build("Trash Bin", go => Set(go.AddComponent<trashDestroyScript>(), "sounds", new[] { Clip("Thud") }));
        Host.Step();
        // Makes a box collider with the given name and tag.
        Collider Thing(string name, string tag)
        {
            var c = Add<BoxCollider>(name);
            c.tag = tag;
            return c;
        }
        var food = Thing("Fries(Clone)", "Finished Food Item");
        var meat = Thing("Patty", "Meat");
        // A clone tagged Equippable counts as trash, while the plain-named Spatula with the same
        // tag is kept.
        var trash = Thing("3(Clone)", "Equippable");
        var spatula = Thing("Spatula", "Equippable");
        var held = Thing("Held Fries", "Finished Food Item");
        // Parented under a hand, so this finished food is expected to be left alone while held.
        held.transform.SetParent(new GameObject("Hand").transform);
        foreach (var thing in new[] { food, meat, trash, spatula, held }) bin.SendMessage("OnTriggerEnter", thing);
        Host.Step();
        Assert.True(food == null && meat == null && trash == null);
        Assert.True(spatula != null && held != null);
    }

    [Theory]
    [InlineData("English", "Time Clock", "You need to clock out before you leave!")]
    [InlineData("French", "Pointeuse", "Tu dois pointer avant de partir")]
    public void LeavingWithoutClockingOutGetsAReminder(string language, string title, string reminder)
    {
        progress.language = language;
        var zone = Build("Time Clock Reminder", go => go.AddComponent<timeclockReminder>());
        // A collider named Customer triggers nothing; only Main Character gets the reminder.
        zone.SendMessage("OnTriggerEnter", Add<CapsuleCollider>("Customer"));
        Assert.False(popup.isOn);
        zone.SendMessage("OnTriggerEnter", Add<CapsuleCollider>("Main Character"));
        Assert.Equal((title, reminder, true), Shown(popup));
    }
}
