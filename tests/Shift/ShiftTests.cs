/*
 * Runs whole BurgerFarm shifts on the scene that Restaurant(day) builds. The tests cover clocking
 * in and opening, customers spawning into the three waiting places and the shift timer counting
 * down to closing. They also cover endless mode, the day's menu, malfunctions, wages and the
 * summary, the saved basement drain and the evil farm. Most tests go Restaurant, then Open, then
 * Host.Seconds, and shorten farm.shiftTimer by hand to reach closing in a second or two. Shared
 * state lives on the progress manager and in FileBasedPrefs; values such as EndlessMode are saved
 * before Restaurant builds the farm.
 */
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.StandIn;
using Xunit;

// The shift, from opening the restaurant to the end-of-day summary.
public class ShiftTests : RestaurantTest
{
    [Fact]
    public void AShiftOpensBringsCustomersAndClosesWhenItsTimeIsUp()
    {
        Restaurant(day: 0);
        Assert.Equal(350f, farm.shiftTimer);
        Open();
        Assert.True(farm.isOpen);
        Assert.Equal("FINISH YOUR SHIFT", Objective);
        Assert.True(Shows("Open Sign"));

        // After 14 s there is one customer, walking from its spawn at x 30 toward Wait 1 at x 14,
        // and 350 − 14 leaves between 336 and 337 s on the timer.
        Host.Seconds(14f);
        GameObject customer = Assert.Single(farm.currentCustomers);
        Assert.Equal(farm.waitingPositions[0].transform.position, customer.GetComponent<NavMeshAgent>().destination);
        Assert.InRange(customer.transform.position.x, 23f, 30f);
        Assert.InRange(farm.shiftTimer, 336f, 337f);

        // Forcing 2 s left makes the shift end within the next 2.5 s; closing advances each day
        // counter by one and destroys the customer.
        farm.shiftTimer = 2f;
        Host.Seconds(2.5f);
        Assert.False(farm.isOpen);
        Assert.Equal(1, progress.hasWorked);
        Assert.Equal(1, progress.totalDays);
        Assert.Equal(1, progress.currentDay);
        Assert.Equal("GO HOME", Objective);
        Assert.Equal(("Working", "Shift has finished, great job.", true), Shown(popup));
        Assert.StartsWith("You served a total of 0 customers", summary.text);
        Assert.Contains("ACH_FirstDay", SteamUserStats.achieved);
        Assert.True(customer == null);
        Assert.False(Shows("Tutorial Blocker"));
        NoErrors();
    }

    [Theory]
    [InlineData(0, 350f)]
    [InlineData(2, 420f)]
    [InlineData(6, 450f)]
    public void TheShiftGetsLongerOverTheFirstDays(int day, float seconds)
    {
        Restaurant(day);
        Assert.Equal(seconds, farm.shiftTimer);
    }

    [Fact]
    public void EndlessModeHasNoEndAndSetsOutItsKitchen()
    {
        // Saved before Restaurant, so the farm is built in endless mode.
        FileBasedPrefs.SetInt("EndlessMode", 1);
        Restaurant(day: 1);
        Assert.Equal(99999999999999f, farm.shiftTimer);
        foreach (string item in new[] { "Endless Mode Blocker", "Hot Dog Machine", "Endless Item", "Endless Mode Stuff" })
            Assert.True(Shows(item), item);
        // The shift timer text is kept but scaled to 0.01 on x, compared to four decimals.
        Assert.Equal(0.01f, GameObject.Find("Shift Timer Text").transform.localScale.x, 4);
        Open();
        Assert.Equal("ENDLESS MODE", Objective);
    }

    [Theory]
    [InlineData("English", "Working", "You must clock in first!", "You're already on the clock!", "Working", "You've already worked today. Go home!")]
    [InlineData("German", "Arbeit", "Zuerst einstempeln, bitte!", "Du bist bereits eingestempelt.", "Stempeluhr", "Genug gearbeitet für heute. Geh nach Hause!")]
    public void TheRestaurantOpensOnceADayAndOnlyAfterClockingIn(string language, string title, string clockIn, string onTheClock, string workedTitle, string worked)
    {
        Restaurant();
        progress.language = language;
        farm.OpenRestaurant();
        // Before clocking in, the popup says so and the restaurant stays closed; in the German
        // case the title changes to Stempeluhr only for the worked-today refusal.
        Assert.Equal((title, clockIn, true), Shown(popup));
        Assert.False(farm.isOpen);

        Open();
        farm.OpenRestaurant();
        Assert.Equal((title, onTheClock, true), Shown(popup));

        // With 1 s left and 1.5 s passed, the shift is over, and a second opening that day is
        // refused.
        farm.shiftTimer = 1f;
        Host.Seconds(1.5f);
        farm.OpenRestaurant();
        Assert.Equal((workedTitle, worked, true), Shown(popup));
        Assert.False(farm.isOpen);
    }

    [Fact]
    public void NoCustomerComesWhileEveryWaitingPlaceIsTaken()
    {
        Restaurant();
        Open();
        // All three waiting places are filled; 27 s later there are still three customers, so none
        // has been spawned.
        for (int i = 0; i < farm.waitingPositions.Length; i++) Customer();
        Host.Seconds(27f);
        Assert.Equal(3, farm.currentCustomers.Count);
    }

    [Theory]
    [InlineData(1, false, false)]
    [InlineData(2, true, false)]
    [InlineData(3, true, true)]
    public void TheGhostHauntsFromDayTwoAndEventsRunFromDayThree(int day, bool ghost, bool eventsRun)
    {
        // Day 1 has neither, day 2 has the ghost, and day 3 has both, each checked one step after
        // opening.
        Restaurant(day);
        Open();
        Host.Step();
        Assert.Equal(ghost, Shows("Ghost Happy(Clone)"));
        Assert.Equal(eventsRun, events.eventSystemAuto);
    }

    // The draws are seeded: each seed brings a different malfunction first (about 35 to 50 s in).
    [Theory]
    [InlineData(6, "button guy")]
    [InlineData(12, "blackout")]
    [InlineData(4, "window")]
    public void MalfunctionsStrikeDuringTheShift(int seed, string malfunction)
    {
        Restaurant(day: 2);
        // Seeded after the scene is built but before Open, so the draws from opening on repeat for
        // each seed.
        Random.InitState(seed);
        Open();
        Time.timeScale = 10f;
        Host.Seconds(5.5f);
        Assert.Equal(malfunction == "button guy", Shows("Button Guy(Clone)"));
        // A blackout shows as the lobby lights off and the back door open together.
        Assert.Equal(malfunction == "blackout", !lightSwitch.lightsEnabled && backDoor.isOpen);
        Assert.Equal(malfunction == "window", window == null);
        NoErrors();
    }

    [Fact]
    public void AFirstDayOrderIsOneSandwichNotTheSameAsBefore()
    {
        Restaurant(day: 0);
        farm.GenerateOrder();
        // On day 0 the order is exactly one sandwich, with its modifiers drawn from four.
        string first = Assert.Single(farm.currentOrder);
        Assert.All(farm.orderModifiers, m => Assert.Contains(m, new[] { "No Pickles", "No Onions", "No Tomatos", "No Cheese" }));
        farm.GenerateOrder();
        string second = Assert.Single(farm.currentOrder);
        Assert.Contains(second, farm.sandwichorderableItems);
        // The second order differs from the first, and the register keeps both lines: "Current
        // Order:\n•  A\n•  B".
        Assert.NotEqual(first, second);
        Assert.Equal("Current Order:\n•  " + first + "\n•  " + second, register.text);
    }

    [Theory]
    [InlineData(1, false)]
    [InlineData(3, false)]
    [InlineData(4, false)]
    [InlineData(4, true)]
    public void LaterOrdersAddTwoOrThreeItemsOfTheDayInOrder(int day, bool endless)
    {
        if (endless) FileBasedPrefs.SetInt("EndlessMode", 1);
        Restaurant(day);
        // The menu follows the day: day 1 uses day2orderableItems, day 3 day3orderableItems and
        // day 4 day4orderableItems. Sandwiches are always allowed, and endless items are allowed
        // in endless mode.
        var menu = day == 1 ? farm.day2orderableItems : day == 3 ? farm.day3orderableItems : farm.day4orderableItems;
        var allowed = farm.sandwichorderableItems.Concat(menu).Concat(endless ? farm.endlessModeItems : new());
        farm.GenerateOrder();
        Assert.InRange(farm.currentOrder.Count, 2, 4);
        Assert.All(farm.currentOrder, item => Assert.Contains(item, allowed));
        Assert.Equal(farm.currentOrder.OrderBy(i => i, System.StringComparer.CurrentCulture), farm.currentOrder);
        // Items are sorted by current culture and shown as one bullet per item, so Fries and
        // Happys Deluxe give "Current Order:\n•  Fries\n•  Happys Deluxe".
        Assert.Equal("Current Order:" + string.Concat(farm.currentOrder.Select(i => "\n•  " + i)), register.text);
    }

    [Fact]
    public void TheQueueMovesUpOnlyWhileTheRestaurantIsOpen()
    {
        Restaurant();
        var first = Customer();
        var second = Customer();
        // With the first customer taken off overflowCustomers, moving up while closed leaves the
        // second at index 1; after Open, the same call moves it to 0 and toward Wait 1.
        farm.overflowCustomers.RemoveAt(0);
        farm.MoveAllCustomersUp();
        Host.Seconds(1.1f);
        Assert.Equal(1, second.lineIndex);

        Open();
        farm.MoveAllCustomersUp();
        Host.Seconds(1.1f);
        Assert.Equal(0, second.lineIndex);
        Assert.Equal(farm.waitingPositions[0].transform.position, second.GetComponent<NavMeshAgent>().destination);
    }

    [Theory]
    [InlineData(1, "English", 9, 40, "You served a total of 20 customers\nTo meet the threshold, you need less than 9 infractions, and you got a total of 9 infractions\nYou satisfied the requirements for work today.")]
    [InlineData(6, "German", 12, 40, "höchstens 9 Verstöße begangen haben, und du hast insgesamt 12 Verstöße begangen\nDamit hast du die Arbeitsplatz-Anforderungen heute NICHT erfüllt. Versuche es morgen noch einmal!")]
    [InlineData(3, "English", 18, 15, "You DID NOT satisfy the requirements for work today. ")]
    public void ClosingPaysAWageAndABonusAndSumsUpTheDay(int day, string language, int infractionCount, int wage, string dayOnTheBoard)
    {
        Restaurant(day);
        progress.language = language;
        Open();
        farm.totalCustomersServed = 20;
        farm.dailyMoneyTotal = 100;
        // Nine infractions still count as an acceptable day and twelve do not; the wage lands in
        // both progress.totalIncome and the Money text, so 40 shows as "$40.00".
        farm.dailyInfractions = infractionCount;
        farm.shiftTimer = 1f;
        Host.Seconds(1.5f);
        Assert.Equal(("$" + wage + ".00", wage), (Money.text, progress.totalIncome));
        Assert.EndsWith(dayOnTheBoard, summary.text);
        Assert.Equal(infractionCount <= 9 ? 1 : 0, progress.totalAcceptableDays);
        // currentDay goes up by one but never past 6, so day 1 becomes 2 and day 6 stays 6.
        Assert.Equal(System.Math.Min(day + 1, 6), progress.currentDay);
    }

    [Fact]
    public void ADrainedBasementIsSavedAndStaysDryAfterAReload()
    {
        Restaurant();
        farm.DrainBasement();
        Assert.Equal(1, FileBasedPrefs.GetInt("BasementDrain", 0));

        Reload();
        // The drain script exists before Restaurant builds the farm; with the save set, the water
        // object is gone and the drain's hashap is true.
        Build("Basement Drain", go => Set(go.AddComponent<basementDrainScript>(), "keypad", Add<keypadScript>("Keypad")));
        Restaurant();
        Assert.False(Shows("Basement Water"));
        Assert.True(basementDrainScript.instance.hashap);
    }

    [Fact]
    public void TheEvilFarmClosesTheRestaurantUntilItTurnsBack()
    {
        Restaurant(day: 3);
        Open();
        var customer = Customer();
        var shutters = GameObject.Find("Asset Containment Shutters").GetComponent<Animator>();
        var music = GameObject.Find("Scary Music Sound Source").GetComponent<AudioSource>();
        // Within 0.6 s, going evil closes the shutters and plays the scary music and the
        // shutter-close clip. It also swaps regular lights for evil ones, puts the Gross material
        // on the counter, locks the kitchen lights, closes the restaurant, stops automatic events
        // and sends the waiting customer to the despawn point.
        farm.ToggleEvilFarm(true);
        Host.Seconds(0.6f);
        Assert.True(shutters.GetBool("ACM") && music.isPlaying);
        Assert.Equal("Shutter Close", GameObject.Find("Shutter").GetComponent<AudioSource>().clip.name);
        Assert.True(Shows("Demonic Happy(Clone)"));
        Assert.True(Shows("Evil Light") && Shows("Evil Farm PP"));
        Assert.False(Shows("Regular Light") || Shows("Happy Mascot"));
        Assert.Equal("Gross", GameObject.Find("Counter").GetComponent<MeshRenderer>().sharedMaterial.name);
        Assert.False(kitchenLights.lightsEnabled || kitchenLights.canBeUsed);
        Assert.False(farm.isOpen);
        Assert.False(events.eventSystemAuto);
        Assert.Equal(despawn.transform.position, customer.GetComponent<NavMeshAgent>().destination);

        // One more second passes before turning back; 0.6 s later everything reverts, and the
        // shutter source holds the open clip.
        Host.Seconds(1f);
        farm.ToggleEvilFarm(false);
        Host.Seconds(0.6f);
        Assert.False(Shows("Demonic Happy(Clone)") || Shows("Evil Light"));
        Assert.True(Shows("Regular Light") && Shows("Happy Mascot"));
        Assert.True(kitchenLights.lightsEnabled && kitchenLights.canBeUsed);
        Assert.False(shutters.GetBool("ACM") || music.isPlaying);
        Assert.Equal("Shutter Open", GameObject.Find("Shutter").GetComponent<AudioSource>().clip.name);
        Assert.True(farm.isOpen);
        NoErrors();
    }
}
