/*
 * Tests the fryer basket and hot tray. Kitchen sets the day, builds the farm and fryer, sets the
 * power and takes the tray singleton. Tests then touch bags onto the fryer and read the tray's
 * pile counts and which pile objects are shown. The cases covered are the 50-second cook, one bag
 * at a time with nuggets on their own pile, the day-0 refusal, the switched-off refusal, and a
 * pile shrinking serving by serving.
 */
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// A bag in the fryer cooks for 50 seconds and then restocks the hot tray.
public class FryerTests : KitchenTest
{
    fryerBasketScript fryer;
    hotTrayScript tray;

    /// <summary>
    /// progress.currentDay is written before Farm and Fryer are built; day 0 is the out-of-order
    /// case.
    /// </summary>
    void Kitchen(int day = 1, bool on = true)
    {
        progress.currentDay = day;
        Farm();
        fryer = Fryer();
        fryer.isTurnedOn = on;
        tray = hotTrayScript.instance;
        Host.Step();
    }

    /// <summary>
    /// GameObject.Find only returns active objects, so this reports which piles are currently
    /// shown.
    /// </summary>
    static bool[] Active(params string[] names) => System.Array.ConvertAll(names, n => GameObject.Find(n) != null);

    [Fact]
    public void AFryBagCooksForFiftySecondsAndThenFillsTheHotTray()
    {
        Kitchen();
        var bag = Item("Fry Bag", "Equippable");
        Touch(bag, fryer.gameObject);
        Host.Step();
        Assert.True(bag == null);
        Assert.True(GameObject.Find("Basket Fries") != null);
        Assert.False(GameObject.Find("Fry Collection") != null);

        // At 49.5 s Interact leaves fryIndex at 0; at 50.1 s the bag is done and Interact moves
        // five servings to the tray.
        Host.Seconds(49.5f);
        fryer.Interact();
        Assert.Equal(0, tray.fryIndex);
        Host.Seconds(0.6f);
        fryer.Interact();
        Assert.Equal(5, tray.fryIndex);
        Assert.Equal(new[] { true, false, false, true, false }, Active("Fries Full", "Fries Medium", "Fries Small", "Fry Collection", "Basket Fries"));
        NoErrors();
    }

    [Fact]
    public void TheBasketTakesOneBagAtATimeAndNuggetsGoToTheirOwnPile()
    {
        Kitchen();
        var nugs = Item("Nug Bag", "Equippable");
        var fries = Item("Fry Bag", "Equippable");
        Touch(nugs, fryer.gameObject);
        Touch(fries, fryer.gameObject);
        // At 50.1 s the fries bag still exists, because the basket already held the nug bag.
        Host.Seconds(50.1f);
        Assert.True(fries != null);
        fryer.Interact();
        Assert.Equal((5, 0), (tray.nugIndex, tray.fryIndex));
        Assert.Equal(new[] { true, true }, Active("Nugs Full", "Nug Collection"));
    }

    [Fact]
    public void ABagOnTheFirstDayFindsTheFryerOutOfOrder()
    {
        Kitchen(day: 0);
        var bag = Item("Fry Bag", "Equippable");
        // Both languages are checked on the same refused touch, and the bag survives both.
        Says("English", "Out of Order", "This machine isn't working yet. Try again tomorrow", () => Touch(bag, fryer.gameObject));
        Says("Italian", "Fuori servizio", "Questa macchina non funziona ancora. Riprova domani.", () => Touch(bag, fryer.gameObject));
        Host.Step();
        Assert.True(bag != null);
        Assert.True(GameObject.Find("Out of Order Sign Fryer") != null);
    }

    [Fact]
    public void ABagInTheSwitchedOffFryerAsksForThePower()
    {
        Kitchen(on: false);
        var bag = Item("Fry Bag", "Equippable");
        Says("English", "Appliance Control", "You need to turn the appliances on", () => Touch(bag, fryer.gameObject));
        Says("Korean", "기기 제어", "기기를 켜야 합니다!", () => Touch(bag, fryer.gameObject));
        Host.Step();
        Assert.True(bag != null);
        // Unlike day 0, the switched-off case shows no out-of-order sign.
        Assert.True(GameObject.Find("Out of Order Sign Fryer") == null);
    }

    [Fact]
    public void EachServingTakenShrinksThePileUntilTheTrayIsEmpty()
    {
        Kitchen();
        tray.RefreshItem("fries");
        string[] piles = { "Fries Full", "Fries Medium", "Fries Small", "Fry Collection" };
        var seen = new System.Collections.Generic.List<bool[]>();
        for (int i = 0; i < 6; i++)
        {
            tray.TakeItem("fries");
            seen.Add(Active(piles));
        }
        // One row per take: take 1 leaves the full pile, takes 2 and 3 medium, take 4 small, take
        // 5 empties everything, and a sixth on the empty tray changes nothing and leaves fryIndex
        // at 0.
        Assert.Equal(new[]
        {
            new[] { true, false, false, true },
            new[] { false, true, false, true },
            new[] { false, true, false, true },
            new[] { false, false, true, true },
            new[] { false, false, false, false },
            new[] { false, false, false, false },
        }, seen);
        Assert.Equal(0, tray.fryIndex);
    }
}
