/*
 * Exercises the drive-thru from its lever through a car's order, honks, payment or strike and
 * departure. It then tests the bagging station that packs food into bags, and the drink holder
 * beside it. CarAtTheWindow is the shared setup: a day-five restaurant, the lever pulled, Random
 * seeded with 1 and the restaurant opened, so that after fourteen seconds a delivery van waits at
 * the window. Bags reach the van through its child Vehicle Delivery Trigger, and farm fields,
 * screen texts and timers are read afterwards. The bagging tests share the station and bagScreen
 * fields; Station fills them, and Pack and Ring use them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The drive-thru and the bagging stations.
public class DriveThruTests : RestaurantTest
{
    /// <summary>
    /// Looked up by name on each call, so it refers to the handle of the scene currently built.
    /// </summary>
    driveThruControllerHandleScript Lever() => GameObject.Find("Handle").GetComponent<driveThruControllerHandleScript>();

    // The drive-thru switched on and a car at the window; seed 1 brings it on the first roll.
    GameObject CarAtTheWindow()
    {
        Restaurant(day: 5);
        Lever().Interact();
        // The seed is set just before Open, so the order the van gets and its arrival repeat from
        // run to run.
        Random.InitState(1);
        Open();
        Host.Seconds(14f);
        // GameObject.Find gives null if no van was spawned within those fourteen seconds.
        return GameObject.Find("Delivery Van(Clone)");
    }

    /// <summary>
    /// Sends the bag's collider into the van's delivery trigger, as if the bag had been passed
    /// through the window.
    /// </summary>
    static void Drop(GameObject van, bagScript bag) => van.transform.Find("Vehicle Delivery Trigger").SendMessage("OnTriggerEnter", Collider(bag));

    [Fact]
    public void ACarOrdersAtTheWindowHonksAndDrivesOffWithTheRightBag()
    {
        GameObject van = CarAtTheWindow();
        Assert.True(farm.enableDriveThru && farm.hasDriveThruCustomer);
        // A drive-thru order has two to five items, at most one of them among the first three
        // entries of day4orderableItems, and comes sorted by the current culture.
        Assert.InRange(farm.driveThruOrder.Count, 2, 5);
        Assert.InRange(farm.driveThruOrder.Count(i => farm.day4orderableItems.IndexOf(i) < 3), 0, 1);
        Assert.Equal(farm.driveThruOrder.OrderBy(i => i, System.StringComparer.CurrentCulture), farm.driveThruOrder);
        // Each item goes on its own line after a bullet and one space, as in "Current Order:\n•
        // Fries". The lobby register instead puts two spaces after the bullet.
        Assert.Equal("Current Order:" + string.Concat(farm.driveThruOrder.Select(i => "\n• " + i)), driveThruScreen.text);
        Assert.True(driveThruTimer.timerStarted);
        // The first honk is heard just over a second after these checks.
        Host.Seconds(1.1f);
        Assert.Equal("Honk", van.GetComponent<AudioSource>().clip.name);

        var bag = Bag(farm.driveThruOrder.ToArray());
        Drop(van, bag);
        // One step lets the bag's destruction take effect, since Unity destroys objects at the end
        // of the frame and only then compares them equal to null.
        Host.Step();
        Assert.True(bag == null);
        // With this seed, the correct bag pays between 18 and 19.
        Assert.InRange(progress.currency, 18, 19);
        Assert.Equal(1, farm.totalCustomersServed);
        Assert.Equal("1", served.text);
        // The car's controller is switched on, and in the same handover the screen is reset to its
        // header and the timer stops.
        Assert.True(van.GetComponent<RCC_AICarController>().enabled);
        Assert.Equal("Current Order:", driveThruScreen.text);
        Assert.False(driveThruTimer.timerStarted);
        // Within five seconds the van no longer counts as the drive-thru customer. About fourteen
        // seconds after that it is gone and a large explosion is shown.
        Host.Seconds(5f);
        Assert.False(farm.hasDriveThruCustomer);
        Host.Seconds(14.1f);
        Assert.True(van == null);
        Assert.True(Shows("Large Explosion(Clone)"));
        NoErrors();
    }

    [Fact]
    public void TheDriveThruIsNotThereBeforeDayFive()
    {
        Restaurant(day: 4);
        // Before day five the controller object isn't shown at all.
        Assert.False(Shows("Drive Thru Controller"));
    }

    [Fact]
    public void TheLeverSwitchesTheDriveThruWithAPauseBetweenPulls()
    {
        Restaurant(day: 5);
        Lever().Interact();
        // A second pull right after the first is ignored, leaving the drive-thru on with both
        // lights shown.
        Lever().Interact();
        Assert.True(farm.enableDriveThru);
        Assert.True(Shows("Drive Thru On Light") && Shows("Drive Thru Lights"));
        // After 0.6 seconds a pull is taken again: it switches the drive-thru off, swaps the
        // lights and gives the controller's AudioSource the Off clip.
        Host.Seconds(0.6f);
        Lever().Interact();
        Assert.False(farm.enableDriveThru);
        Assert.True(Shows("Drive Thru Off Light"));
        Assert.False(Shows("Drive Thru On Light") || Shows("Drive Thru Lights"));
        Assert.Equal("Off", GameObject.Find("Drive Thru Controller").GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void AWaitingCarHonksLouderAfterAMinuteAndAHalf()
    {
        GameObject van = CarAtTheWindow();
        // Time runs ten times faster. After 9.2 more seconds the van has played Honk, Honk Honk
        // and Honk Honk Honk, in that order.
        Time.timeScale = 10f;
        Host.Seconds(9.2f);
        Assert.Equal(new[] { "Honk", "Honk Honk", "Honk Honk Honk" }, van.GetComponent<AudioSource>().played.Select(c => c.name));
    }

    [Theory]
    [InlineData(true, "• Wrong amount of items given to drive thru customer")]
    [InlineData(false, "• Wrong type of food given to drive thru customer")]
    public void AWrongBagAtTheWindowIsAnInfractionAndAStrike(bool wrongAmount, string infraction)
    {
        GameObject van = CarAtTheWindow();
        var items = farm.driveThruOrder.ToArray();
        // A wrong amount drops the first ordered item; a wrong type replaces it with Cookie and
        // keeps the count.
        if (wrongAmount) items = items.Skip(1).ToArray(); else items[0] = "Cookie";
        Drop(van, Bag(items));
        Assert.Equal(infraction, infractions.text);
        Assert.True(board.infractionIcons[0].activeSelf);
        Assert.Equal(0, progress.currency);
        // The controller stays off, so the van does not leave with a wrong bag, and nothing is
        // paid.
        Assert.False(van.GetComponent<RCC_AICarController>().enabled);
    }

    [Fact]
    public void OnTheEvilFarmTheWaitingCarDrivesOffAndExplodes()
    {
        GameObject van = CarAtTheWindow();
        // Turning on the evil farm while a car waits removes the van within 0.6 seconds, shows an
        // explosion and switches the drive-thru off.
        farm.ToggleEvilFarm(true);
        Host.Seconds(0.6f);
        Assert.True(van == null);
        Assert.True(Shows("Large Explosion(Clone)"));
        Assert.False(farm.enableDriveThru);
    }

    /// <summary>
    /// Filled by Station and read by Pack and Ring, so each bagging test calls Station first.
    /// </summary>
    baggingSystemScript station;
    /// <summary>
    /// The label the station's screen writes bagged items into, read back by the tests.
    /// </summary>
    TMPro.TextMeshProUGUI bagScreen;

    // A bagging station with its bag dispenser, bell and drink holder.
    void Station(bool driveThru = false)
    {
        bagScreen = Label("Bagged Items Text");
        // The screen is named after the mode, and the bell below is wired to it by that same name.
        string screenName = driveThru ? "Drive Thru Bag Items Screen" : "Lobby Bag Items Screen";
        Build(screenName, go => Set(go.AddComponent<baggedItemsScreen>(), "baggedItemsText", bagScreen));
        station = Build("Bagging Station", go =>
        {
            var b = go.AddComponent<baggingSystemScript>();
            // lobby and driveThru are set as opposites, so exactly one mode is on.
            b.lobby = !driveThru;
            b.driveThru = driveThru;
            Set(b, "clips", new[] { Clip("Bag") });
            Set(b, "bellSource", Sound("Bell Sound"));
            Set(b, "bagSoundSource", Sound("Bag Sound"));
            // The spawn point, bag spawner, bell and drink holder are children of the station,
            // which lets the tests reach them with GetComponentInChildren.
            new GameObject("Spawn Position").transform.SetParent(go.transform);
            new GameObject("Bag Spawner").AddComponent<spawnBagScript>().transform.SetParent(go.transform);
            var bell = new GameObject("Bell").AddComponent<bellScript>();
            Set(bell, "screen", GameObject.Find(screenName).GetComponent<baggedItemsScreen>());
            bell.transform.SetParent(go.transform);
            var holder = new GameObject("Drink Holder").AddComponent<drinkHolderScript>();
            // Four cup positions, the number of drinks the holder test expects it to keep.
            Set(holder, "drinkPos", Enumerable.Range(0, 4).Select(i => new GameObject("Cup " + i)).ToArray());
            holder.transform.SetParent(go.transform);
        }).GetComponent<baggingSystemScript>();
        // The bell source's clip is replaced after Build, so the bell plays Ding.
        Get<AudioSource>(station, "bellSource").clip = Clip("Ding");
        Host.Step();
    }

    /// <summary>
    /// Builds a finished food item named like a spawned clone, e.g. "Fries(Clone)". foodItems later
    /// holds the plain name "Fries", while drinkItems keeps "Soft Drink(Clone)".
    /// </summary>
    static Collider Food(string name)
    {
        var food = Build(name + "(Clone)", go =>
        {
            go.tag = "Finished Food Item";
            go.AddComponent<Rigidbody>();
            go.AddComponent<BoxCollider>();
        });
        return food.GetComponent<Collider>();
    }

    void Pack(params string[] items)
    {
        // Each item hits the open bag from straight above. currentBag is used directly, so a bag
        // has to be spawned first.
        foreach (string item in items) Host.Collide(station.currentBag, Food(item), Vector3.zero, Vector3.down);
    }

    void Ring() => station.GetComponentInChildren<bellScript>().Interact();

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void FoodPackedInAnOpenBagIsBaggedInOrderWhenTheBellRings(bool driveThru)
    {
        Station(driveThru);
        // The dispenser spawns the open bag; a step later currentBag refers to it.
        station.GetComponentInChildren<spawnBagScript>().Interact();
        Host.Step();
        GameObject openBag = station.currentBag;
        Pack("Happys Deluxe", "Fries");
        // foodItems is sorted, with Fries before Happys Deluxe, while the screen keeps packing
        // order and ends every line with a newline.
        Assert.Equal(new[] { "Fries", "Happys Deluxe" }, station.foodItems);
        Assert.Equal("• Happys Deluxe\n• Fries\n", bagScreen.text);
        Assert.Equal(2, progress.totalBagged);

        // Ringing removes the open bag, clears the screen, plays the bell and leaves a To Go Bag
        // with the same sorted list.
        Ring();
        Host.Step();
        Assert.True(openBag == null);
        Assert.False(station.hasBag);
        Assert.Equal("", bagScreen.text);
        Assert.True(Get<AudioSource>(station, "bellSource").isPlaying);
        var toGo = GameObject.Find("To Go Bag").GetComponent<bagScript>();
        Assert.Equal(new[] { "Fries", "Happys Deluxe" }, toGo.foodItems);
        NoErrors();
    }

    [Fact]
    public void AnOpenBagHoldsSevenItemsAtMost()
    {
        Station();
        station.SpawnBag();
        Host.Step();
        // Of eight fries, seven go in, and the last one brings up the too-full popup.
        Pack(Enumerable.Repeat("Fries", 8).ToArray());
        Assert.Equal(7, station.foodItems.Count);
        Assert.Equal(("Bagging", "It's too full!", true), Shown(popup));
    }

    [Theory]
    [InlineData("English", "Bagging", "You already have a bag!", "You need to place items in an empty bag first")]
    [InlineData("German", "Einpacken", "Du hast schon einen Beutel!", "Zuerst musst du die Bestellung in einen leeren Beutel einpacken.")]
    public void ThereIsOneBagAtATimeAndTheBellNeedsFoodInIt(string language, string title, string oneBag, string empty)
    {
        Station();
        // The language is switched after the station is built, and the popup titles and texts
        // follow it.
        progress.language = language;
        var dispenser = station.GetComponentInChildren<spawnBagScript>();
        dispenser.Interact();
        // The second press brings up the one-bag popup and leaves a single open bag.
        dispenser.Interact();
        Assert.Equal((title, oneBag, true), Shown(popup));
        Assert.Single(Object.FindObjectsOfType<openBagScript>());
        // Ringing with an empty bag brings up the second popup in the same language.
        Ring();
        Assert.Equal((title, empty, true), Shown(popup));
    }

    [Fact]
    public void TheDrinkHolderTakesFourSoftDrinks()
    {
        Station();
        var holder = station.GetComponentInChildren<drinkHolderScript>();
        // The holder turns away fries. Of five drinks it keeps four, each parented to it and made
        // kinematic.
        holder.SendMessage("OnTriggerEnter", Food("Fries"));
        for (int i = 0; i < 5; i++) holder.SendMessage("OnTriggerEnter", Food("Soft Drink"));
        Assert.Equal(Enumerable.Repeat("Soft Drink(Clone)", 4), station.drinkItems);
        Assert.Equal(4, holder.transform.childCount);
        Assert.All(holder.GetComponentsInChildren<Rigidbody>(), rb => Assert.True(rb.isKinematic));
    }
}
