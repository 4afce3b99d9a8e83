/*
 * Covers the lobby order from the register screen and its two-minute timer to the handover at the
 * fulfillment zone, and also how the drive-thru timer runs out. OrderTaken is the shared setup: it
 * builds and opens the restaurant for a day, walks a customer into the order zone and waits just
 * over three seconds so an order is showing. Customers and bags reach the fulfillment zone through
 * OnTriggerEnter messages. Outcomes are read from progress, farm counters, HUD texts, saved stats
 * and the Steam achievement list.
 */
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.StandIn;
using Xunit;

// The register screens, the order timers and the hand-over of the bag in the lobby.
public class OrderTests : RestaurantTest
{
    /// <summary>
    /// Reads the timer's timerText label, the text the player sees, such as "1:59".
    /// </summary>
    static string Shown(Component timer) => Get<TMPro.TextMeshProUGUI>(timer, "timerText").text;

    burgerFarmCustomerScript OrderTaken(int day = 0)
    {
        Restaurant(day);
        Open();
        var customer = Customer();
        orderZone.SendMessage("OnTriggerEnter", Collider(customer));
        Host.Seconds(3.1f);
        return customer;
    }

    [Fact]
    public void AnOrderIsTimedAndRunningOutCostsMoneyAndAStrike()
    {
        OrderTaken();
        progress.currency = 10;
        Assert.Equal("Current Order:\n•  " + farm.currentOrder[0], register.text);
        // A freshly taken order shows 1:59.
        Assert.Equal("1:59", Shown(orderTimer));
        // At ten times speed, 12.2 seconds of host time runs the timer out. Three is taken from
        // the 10 set above, leaving "$7.00", a strike shows, and the timer is already back in the
        // 1:2x range.
        Time.timeScale = 10f;
        Host.Seconds(12.2f);
        Assert.Equal("$7.00", Money.text);
        Assert.Equal("• Took too long on a lobby order", infractions.text);
        Assert.True(board.infractionIcons[0].activeSelf);
        Assert.StartsWith("1:2", Shown(orderTimer));
        NoErrors();
    }

    [Theory]
    [InlineData(75.5f, "1:15")]
    [InlineData(9.5f, "0:09")]
    [InlineData(70.5f, "1:10")]
    [InlineData(130.5f, "2:10")]
    public void TheTimerShowsMinutesAndTwoDigitSeconds(float left, string shown)
    {
        Restaurant();
        orderTimer.StartOrderTimer();
        // The remaining seconds are overwritten after starting, and one step redraws the label.
        // Seconds are dropped below the whole number: 75.5 shows as 1:15, 9.5 as 0:09 with a
        // leading zero, and 130.5 as 2:10.
        orderTimer.timer = left;
        Host.Step();
        Assert.Equal(shown, Shown(orderTimer));
    }

    [Theory]
    [InlineData("lobby", "English", false, "• Took too long on a lobby order")]
    [InlineData("lobby", "Spanish", false, "• Has tardado demasiado en atender un pedido.")]
    [InlineData("lobby", "English", true, "")]
    [InlineData("drive thru", "English", false, "• Took too long on a drive thru order")]
    public void ARunOutOrderStartsAgainAtNinetySeconds(string window, string language, bool filmMode, string infraction)
    {
        Restaurant();
        progress.language = language;
        progress.currency = 10;
        orderTimer.filmMode = filmMode;
        if (window == "lobby") orderTimer.StartOrderTimer(); else driveThruTimer.StartOrderTimer();
        // Both timers are set almost to zero, but only the one started is checked to restart at
        // 90.
        orderTimer.timer = driveThruTimer.timer = 0.01f;
        Host.Step();
        Assert.Equal(90f, window == "lobby" ? orderTimer.timer : driveThruTimer.timer);
        // Film mode keeps the 10, writes no infraction and leaves the strike index at 0. Otherwise
        // 3 is taken and the strike index moves to 1.
        Assert.Equal(filmMode ? 10 : 7, progress.currency);
        Assert.Equal(infraction, infractions.text);
        Assert.Equal(filmMode ? 0 : 1, board.strikeIndex);
    }

    [Fact]
    public void TheRightBagPaysAndTheCustomerLeavesWithIt()
    {
        var customer = OrderTaken(day: 1);
        // The customer enters before the bag; a bag that arrives first is not judged, as a later
        // test shows.
        fulfillment.SendMessage("OnTriggerEnter", Collider(customer));
        var bag = Bag(farm.currentOrder.ToArray());
        fulfillment.SendMessage("OnTriggerEnter", Collider(bag));
        // On day 1 the right bag pays 10 to 11, and the same amount shows on the money label and
        // in dailyMoneyTotal.
        Assert.InRange(progress.currency, 10, 11);
        Assert.Equal("$" + progress.currency + ".00", Money.text);
        Assert.Equal(progress.currency, farm.dailyMoneyTotal);
        Assert.Equal(1, farm.totalCustomersServed);
        Assert.Equal(1, progress.correctOrders);
        Assert.Equal("1", served.text);
        Assert.Equal("$" + farm.dailyMoneyTotal, income.text);
        Assert.Equal("Current Order:", register.text);
        Assert.False(orderTimer.timerStarted);
        // The bag is parented to the customer's holding spot, and the customer is sent to the
        // despawn point.
        Assert.Equal(customer.bagHoldingSpot.transform, bag.transform.parent);
        Assert.Equal(despawn.transform.position, customer.GetComponent<NavMeshAgent>().destination);
        // A correct order leaves no overflow customer, while a wrong one leaves exactly one.
        Assert.Empty(farm.overflowCustomers);
        NoErrors();
    }

    [Theory]
    [InlineData("English", "Fries", 4, "• Wrong amount of items given to lobby customer")]
    [InlineData("Spanish", "Fries", 9, "• Le has dado una cantidad de artículos incorrecta a un cliente")]
    [InlineData("English", null, 4, "• Wrong type of food given to lobby customer")]
    [InlineData("Italian", null, 9, "• Tipo di cibo sbagliato dato a un cliente all'ingresso")]
    public void AWrongBagIsAnInfractionAStrikeAndAWrongOrderCounted(string language, string extra, int wrongBefore, string infraction)
    {
        var customer = OrderTaken();
        progress.language = language;
        // The saved count starts at 4 or 9. Only going from 9 to 10 earns the ten-wrong
        // achievement, while the first and fifth are expected either way.
        FileBasedPrefs.SetInt("Stat_WrongOrders", wrongBefore);
        // Set to 30 so the reset to 120 by the wrong bag is visible.
        orderTimer.timer = 30f;
        fulfillment.SendMessage("OnTriggerEnter", Collider(customer));
        // Either the whole order plus one Fries, reported as a wrong amount, or a lone Salmon
        // Nuggets, reported as a wrong type.
        var bag = extra == null ? Bag("Salmon Nuggets") : Bag(farm.currentOrder.Append(extra).ToArray());
        fulfillment.SendMessage("OnTriggerEnter", Collider(bag));
        Host.Step();
        Assert.True(bag == null);
        Assert.Equal(infraction, infractions.text);
        Assert.True(board.infractionIcons[0].activeSelf);
        Assert.Equal(120f, orderTimer.timer, 0);
        Assert.Equal(0, progress.currency);
        Assert.Equal(wrongBefore + 1, FileBasedPrefs.GetInt("Stat_WrongOrders", 0));
        Assert.True(SteamUserStats.achieved.Contains("ACH_WrongOrder") && SteamUserStats.achieved.Contains("ACH_WrongOrder5"));
        Assert.Equal(wrongBefore + 1 >= 10, SteamUserStats.achieved.Contains("ACH_WrongOrder10"));
        Assert.Equal(1, progress.wrongOrders);
        Assert.Single(farm.overflowCustomers);
    }

    [Fact]
    public void ABagIsJudgedOnlyWhenDroppedForAWaitingCustomer()
    {
        var customer = OrderTaken();
        // None of the bags below is judged: one held in a hand, even while the customer waits, and
        // one dropped after the customer has left.
        var held = Bag(farm.currentOrder.ToArray());
        held.transform.SetParent(new GameObject("Hand").transform);
        fulfillment.SendMessage("OnTriggerEnter", Collider(held));
        fulfillment.SendMessage("OnTriggerEnter", Collider(customer));
        fulfillment.SendMessage("OnTriggerEnter", Collider(held));
        fulfillment.SendMessage("OnTriggerExit", Collider(customer));
        fulfillment.SendMessage("OnTriggerEnter", Collider(Bag(farm.currentOrder.ToArray())));
        // Nothing is served and no infraction is counted, and the customer's exit leaves
        // hasCustomer false.
        Assert.Equal(0, farm.totalCustomersServed + farm.dailyInfractions);
        Assert.False(farm.hasCustomer);
    }

    [Fact]
    public void AFakeFulfilServesTheCustomerWithoutPayingThePlayer()
    {
        var customer = OrderTaken(day: 0);
        fulfillment.SendMessage("OnTriggerEnter", Collider(customer));
        // The customer is served, but the day-0 pay of 8 to 9 goes only into dailyMoneyTotal while
        // progress.currency stays 0; the shift timer reads 2 afterwards.
        fulfillment.FakeFulfill();
        Assert.InRange(farm.dailyMoneyTotal, 8, 9);
        Assert.Equal(0, progress.currency);
        Assert.Equal("1", served.text);
        Assert.Equal("Current Order:", register.text);
        Assert.Equal(despawn.transform.position, customer.GetComponent<NavMeshAgent>().destination);
        Assert.Equal(2f, farm.shiftTimer);
    }
}
