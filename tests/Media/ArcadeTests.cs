/*
 * Drives the horse-race depot, the slot machine and the pinball table through their own scripts on
 * hand-built scenes, then checks screens, currency, spawned coins, sounds and flipper angles as
 * simulated time passes. Each machine builder wires the script's private fields by name, then
 * steps one frame so the script's Start runs before any button is pressed. Buttons are pressed
 * through Press, which calls Interact on the first object found of that button type. The
 * constructor builds the HUD that every test shares.
 */
using System.Collections.Generic;
using System.Linq;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

// The horse race, the slot machine and the pinball table.
public class ArcadeTests : MediaTest
{
    public ArcadeTests() => Hud();

    static void Press<T>() where T : IInteractive => ((IInteractive)Object.FindObjectOfType(typeof(T))).Interact();

    /// <summary>
    /// Parts of the built race kept for assertions: screens are Selection, Race and Results in that
    /// order, icons are the runners whose local x is each horse's progress, and blips are the four
    /// spots the selection marker moves between.
    /// </summary>
    horseRaceDepotScript depot;
    GameObject[] screens;
    RectTransform[] icons;
    List<GameObject> blips;
    TextMeshProUGUI results;

    void HorseRace()
    {
        Build("Horse Race", go =>
        {
            depot = go.AddComponent<horseRaceDepotScript>();
            screens = new[] { Child(go, "Selection"), Child(go, "Race"), Child(go, "Results") };
            Set(depot, "screens", screens);
            Set(depot, "horseText", Enumerable.Range(0, 4).Select(i => Label("Name " + i)).ToArray());
            Set(depot, "startDest", Enumerable.Range(0, 4).Select(i => Child(go, "Start " + i, new Vector3(0, i, 0))).ToArray());
            depot.nameAdjectives = new List<string> { "Swift", "Lucky" };
            depot.horseNames = new List<string> { "Star", "Bolt" };
            Set(depot, "blip", Child(go, "Blip"));
            Set(depot, "blipPositions", blips = Enumerable.Range(0, 4).Select(i => Child(go, "Blip " + i, new Vector3(-1, i, 0))).ToList());
            Set(depot, "horseIcons", Enumerable.Range(0, 4).Select(i => Child(go, "Icon " + i).AddComponent<Image>()).ToList());
            icons = Enumerable.Range(0, 4).Select(i =>
            {
                GameObject icon = Child(go, "Runner " + i);
                icon.AddComponent<Animator>();
                return icon.AddComponent<RectTransform>();
            }).ToArray();
            Set(depot, "horseIconGameObjects", icons);
            // The brains are named Horse 1 to Horse 4, so brain 0 is the one found by the name
            // Horse 1.
            Set(depot, "horseBrains", Enumerable.Range(1, 4).Select(i => Child(go, "Horse " + i).AddComponent<horseScript>()).ToArray());
            Set(depot, "horseWinner", Child(go, "Winner").AddComponent<Image>());
            Set(depot, "winnerName", Label("Winner Name"));
            Set(depot, "resultsText", results = Label("Results"));
            foreach (string f in new[] { "loopingTrack", "raceSong", "win", "lose", "giddyupSource" }) Set(depot, f, Source(f, go.transform));
            Set(depot, "giddyupClips", new[] { Clip("Giddyup", 1f) });
            Set(depot, "dispense", Child(go, "Dispense", new Vector3(2, 0, 0)));
            depot.horseIndex = 1;
            Button<horseRace_select>(go);
            Button<horseRace_forward>(go);
            Button<horseRace_Previous>(go);
        });
        // One frame lets the depot's Start run before any test presses a button.
        Host.Step();
    }

    [Fact]
    public void ABetOnTheWinnerPaysThirtyInMachineDollarsAndTheRaceStartsAgain()
    {
        HorseRace();
        bool won = false;
        // Winners vary from race to race, so bets repeat up to 40 times until one wins; each round
        // funds exactly the ten-coin stake, which the bet takes in full.
        for (int race = 0; race < 40 && !won; race++)
        {
            Progress.currency = 10;
            Press<horseRace_forward>();
            Press<horseRace_select>();
            Assert.Equal(0, Progress.currency);
            Assert.True(screens[1].activeSelf);
            // The race lasts about 17 s: it is still running at 16.9 s and the results show by
            // 17.1 s.
            Host.Seconds(16.9f);
            Assert.False(screens[2].activeSelf);
            Host.Seconds(0.2f);
            Assert.True(screens[2].activeSelf);
            // The horse furthest along the track is the winner.
            int first = Enumerable.Range(0, 4).OrderBy(i => icons[i].transform.localPosition.x).Last();
            won = first == 1;
            Assert.Equal(won ? "You Won! $30" : "You Lose! Try again!", results.text);
            // Three machine dollars appear only on the winning round; the loop stops there, and
            // earlier losses drop none.
            Assert.Equal(won ? 3 : 0, Count("Machine Dollar(Clone)"));
            Assert.Equal(won, SteamUserStats.achieved.Contains("ACH_Horse"));
            // Five seconds on the results screen bring back the selection screen for the next bet.
            Host.Seconds(5f);
            Assert.True(screens[0].activeSelf);
        }
        Assert.True(won);
        // The dollars drop at the dispense point, and picking one up turns the empty purse into
        // 10, so the thirty is three dollars of 10 each.
        Assert.Equal(new Vector3(2, 0, 0), GameObject.Find("Machine Dollar(Clone)").transform.position);
        GameObject.Find("Machine Dollar(Clone)").GetComponent<machineDollar>().Interact();
        Assert.Equal(10, Progress.currency);
    }

    [Fact]
    public void TheHorsesRunAsFarAtThirtyAsAtAHundredAndTwentyFramesASecond()
    {
        HorseRace();
        var horse = GameObject.Find("Horse 1").GetComponent<horseScript>();
        // The same race runs at 33 ms and at 8 ms frames; the first runner must end near 450 times
        // Horse 1's speed either way, so its movement scales with frame time.
        foreach (float frame in new[] { 1f / 30f, 1f / 120f })
        {
            Progress.currency = 10;
            Press<horseRace_select>();
            while (!screens[2].activeSelf) Engine.Frame(frame);
            // 15 s at 60 frames a second of speed/2 a frame.
            Assert.InRange(icons[0].transform.localPosition.x / horse.speed, 449f, 452f);
            // Five seconds back to selection before the next pass bets again.
            Host.Seconds(5f);
        }
    }

    [Fact]
    public void TheArrowsWrapThroughTheFourHorses()
    {
        HorseRace();
        Press<horseRace_Previous>();
        // Previous from horse 1 wraps to horse 4, and the marker moves to the fourth blip spot.
        Assert.Equal((4, "Horse 4"), (depot.horseIndex, depot.selectedHorse));
        Assert.Equal(blips[3].transform.position, GameObject.Find("Blip").transform.position);
        Press<horseRace_forward>();
        Assert.Equal(1, depot.horseIndex);
    }

    [Theory]
    [InlineData("English", 9, "Money", "You don't have enough to use this machine!")]
    [InlineData("Polish", 9, "Pieniądze", "Masz za mało pieniędzy, żeby użyć tej maszyny.")]
    [InlineData("English", 20, "Horse Race", "Wait until the race is finished!")]
    [InlineData("Italian", 20, "Corsa di cavalli", "Aspetta che la corsa sia finita!")]
    public void ABetNeedsTenAndNoRaceRunning(string language, int money, string title, string text)
    {
        Progress.language = language;
        Progress.currency = money;
        HorseRace();
        // With 20, a first bet starts a race and takes 10, so the second press meets a running
        // race; with 9, the only press is refused and nothing is taken.
        if (money > 10) Press<horseRace_select>();
        Press<horseRace_select>();
        Assert.Equal((title, text, true), Shown(Box));
        Assert.Equal(money > 10 ? money - 10 : money, Progress.currency);
    }

    slotMachineScript slots;
    AudioSource failure, bell;

    void SlotMachine()
    {
        Build("Slot Machine", go =>
        {
            slots = go.AddComponent<slotMachineScript>();
            Set(slots, "slotCards", Enumerable.Range(0, 3).Select(i => Child(go, "Card " + i).AddComponent<MeshRenderer>()).ToArray());
            Set(slots, "slotCardMats", Enumerable.Range(0, 4).Select(i => new Material(Shader.Find("Standard")) { name = "Card " + i }).ToArray());
            Set(slots, "coinDispenser", Child(go, "Dispenser", new Vector3(0, 0, 1)));
            foreach (string f in new[] { "leftCardSound", "middleCardSound", "rightCardSound", "finishPickSound", "startSound", "jackpot", "coinSound" })
                Set(slots, f, Source(f, go.transform));
            Set(slots, "failure", failure = Source("failure", go.transform));
            // The bell's clip is 30 s long, so its silence by the 20 s mark comes from the machine
            // and not from the clip running out.
            Set(slots, "jackpotBell", bell = Source("jackpotBell", go.transform, 30f));
        });
        Host.Step();
    }

    [Fact]
    public void ThreeCreditsSpinTheReelsAndATripleDropsThirtyToFortyNineCoins()
    {
        SlotMachine();
        Random.InitState(2); // a seed whose reels stop on a triple
        slots.totalCredits = 3;
        slots.StartSlots();
        // One spin takes all three credits at once.
        Assert.Equal(0, slots.totalCredits);
        Host.Seconds(10f);
        Assert.True(slots.leftIndex == slots.middleIndex && slots.middleIndex == slots.rightIndex);
        Assert.True(bell.isPlaying);
        Host.Seconds(10f);
        Assert.False(bell.isPlaying);
        Assert.InRange(Count("Coin(Clone)"), 30, 49);
    }

    [Fact]
    public void WithoutThreeCreditsNothingSpinsAndAMissDropsNothing()
    {
        SlotMachine();
        // Two credits are one short, so nothing starts.
        slots.totalCredits = 2;
        slots.StartSlots();
        Assert.False(slots.isRunning);
        Random.InitState(1); // a seed whose reels stop on no triple
        slots.totalCredits = 3;
        slots.StartSlots();
        // A second start while the reels spin is ignored and leaves the refilled three credits
        // untouched.
        slots.totalCredits = 3;
        slots.StartSlots();
        Assert.Equal(3, slots.totalCredits);
        Host.Seconds(10f);
        Assert.True(Played(failure));
        Assert.False(slots.isRunning);
        Assert.Equal(0, Count("Coin(Clone)"));
    }

    [Fact]
    public void AAndDSwingTheFlippersForAMomentThenTheyFallBack()
    {
        GameObject left = null, right = null;
        Build("Pinball", go =>
        {
            var table = go.AddComponent<pinballMachineScript>();
            Set(table, "leftFlipper", left = Child(go, "Left Flipper"));
            Set(table, "rightFlipper", right = Child(go, "Right Flipper"));
            Set(table, "ballRb", Child(go, "Ball").AddComponent<Rigidbody>());
        });
        Host.Step();
        Host.Hold(KeyCode.A);
        Host.Seconds(0.15f);
        // After 0.15 s of holding A, the left flipper is within 2 degrees of -45 and the right one
        // has not moved.
        Assert.InRange(Quaternion.Angle(left.transform.rotation, Quaternion.Euler(0, -45, 0)), 0f, 2f);
        Assert.Equal(Quaternion.identity, right.transform.rotation);
        // With A still held, by 0.65 s the left flipper is back near rest.
        Host.Seconds(0.5f);
        Assert.InRange(Quaternion.Angle(left.transform.rotation, Quaternion.identity), 0f, 2f);
        Host.Release(KeyCode.A);
        // A press of D lasting one frame catches the right flipper mid-swing, 10 to 45 degrees
        // from rest.
        Host.Press(KeyCode.D);
        Assert.InRange(Quaternion.Angle(right.transform.rotation, Quaternion.identity), 10f, 45f);
    }
}
