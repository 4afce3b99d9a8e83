/*
 * Tests the fill cycle of the soda and shake machines. Machine builds the farm and upgrades plus
 * one machine, switched on or off, and steps once. Each test touches an empty cup to a machine and
 * advances time. It then checks whether the cup is held in place, swapped for a full clone, or
 * refused with a localized popup.
 */
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The soda and shake machines fill an empty cup and swap it for a full one.
public class DrinkTests : KitchenTest
{
    static drinkMachineScript Machine(bool shake = false, bool on = true)
    {
        Farm();
        Upgrades();
        var machine = DrinkMachine(shake);
        // isTurnOn is set directly rather than through the power button.
        machine.isTurnOn = on;
        Host.Step();
        return machine;
    }

    [Fact]
    public void AnEmptyCupInTheSodaMachineFillsInFourSecondsAndIsSwappedForAFullOne()
    {
        var soda = Machine();
        var cup = Item("Empty Soft Drink", "Equippable");
        Touch(cup, soda.gameObject);
        // An accepted cup is moved to (2,1,0), made kinematic and untagged while it fills.
        Assert.Equal((new Vector3(2f, 1f, 0f), true, "Untagged"), (cup.transform.position, cup.GetComponent<Rigidbody>().isKinematic, cup.tag));

        // Without upgrades the fill takes four seconds: the cup is still there at 3.9 s and
        // replaced by 4.1 s, with the full drink tagged as finished food at height 0.9.
        Host.Seconds(3.9f);
        Assert.True(cup != null);
        Host.Seconds(0.2f);
        Assert.True(cup == null);
        var full = GameObject.Find("Soft Drink(Clone)");
        Assert.Equal("Finished Food Item", full.tag);
        Assert.Equal(0.9f, full.transform.position.y, 4);
        NoErrors();
    }

    [Theory]
    [InlineData(true, false, 3f)]
    [InlineData(false, true, 2.5f)]
    [InlineData(true, true, 2f)]
    public void TheDrinkUpgradesFillSodaFaster(bool drink1, bool drink2, float seconds)
    {
        // Each upgrade shortens the fill: drink1 alone gives 3 s, drink2 alone 2.5 s, and both
        // together 2 s.
        FileBasedPrefs.SetInt("upgrade_drink1", drink1 ? 1 : 0);
        FileBasedPrefs.SetInt("upgrade_drink2", drink2 ? 1 : 0);
        var soda = Machine();
        Touch(Item("Empty Soft Drink", "Equippable"), soda.gameObject);
        Host.Seconds(seconds - 0.1f);
        Assert.Null(GameObject.Find("Soft Drink(Clone)"));
        Host.Seconds(0.2f);
        Assert.NotNull(GameObject.Find("Soft Drink(Clone)"));
    }

    [Fact]
    public void AShakeTakesFourAndAHalfSecondsWhateverTheUpgradesAndOnlyInTheShakeMachine()
    {
        FileBasedPrefs.SetInt("upgrade_drink1", 1);
        FileBasedPrefs.SetInt("upgrade_drink2", 1);
        var soda = Machine();
        var shaker = DrinkMachine(shake: true);
        shaker.isTurnOn = true;
        Host.Step();
        var cup = Item("Empty Shake", "Equippable");
        // The soda machine refuses the shake cup, which stays Equippable.
        Touch(cup, soda.gameObject);
        Assert.Equal("Equippable", cup.tag);

        Touch(cup, shaker.gameObject);
        // Although both upgrades are saved, the shake still takes 4.5 s.
        Host.Seconds(4.4f);
        Assert.True(cup != null);
        Host.Seconds(0.2f);
        Assert.True(cup == null);
        Assert.NotNull(GameObject.Find("Shake(Clone)"));
    }

    [Fact]
    public void TheMachineTakesTheNextCupOnlyOnceTheFullOneIsTakenAway()
    {
        var soda = Machine();
        var second = Item("Empty Soft Drink", "Equippable");
        Touch(Item("Empty Soft Drink", "Equippable"), soda.gameObject);
        Host.Seconds(1f);
        // While the first full drink is still in the machine, the second cup is refused, even
        // after the fill time has passed.
        Touch(second, soda.gameObject);
        Host.Seconds(4f);
        Assert.Equal("Equippable", second.tag);

        // OnTriggerExit for the full drink frees the machine, so the same second cup is now taken.
        soda.SendMessage("OnTriggerExit", GameObject.Find("Soft Drink(Clone)").GetComponent<Collider>());
        Touch(second, soda.gameObject);
        Assert.Equal("Untagged", second.tag);
    }

    [Fact]
    public void OnTheFirstDayTheMachineIsOutOfOrder()
    {
        // On day 0, with the machine off, touching it shows Out of Order in each language, refuses
        // the cup and puts up the drinks sign.
        progress.currentDay = 0;
        var soda = Machine(on: false);
        var cup = Item("Empty Soft Drink", "Equippable");
        Says("English", "Out of Order", "This machine isn't working yet. Try again tomorrow", () => Touch(cup, soda.gameObject));
        Says("Turkish", "Bozuk", "Bu makine henüz çalışmıyor. Yarın tekrar dene", () => Touch(cup, soda.gameObject));
        Assert.Equal("Equippable", cup.tag);
        Assert.NotNull(GameObject.Find("Out of Order Sign Drinks"));
    }

    [Fact]
    public void ASwitchedOffMachineAsksForThePower()
    {
        // Without day 0 being set, an off machine asks for power instead, and no out-of-order sign
        // appears.
        var soda = Machine(on: false);
        var cup = Item("Empty Soft Drink", "Equippable");
        Says("English", "Appliance Control", "You need to turn the appliances on", () => Touch(cup, soda.gameObject));
        Says("Russian", "Управление приборами", "Нужно включить приборы!", () => Touch(cup, soda.gameObject));
        Assert.Equal("Equippable", cup.tag);
        Assert.Null(GameObject.Find("Out of Order Sign Drinks"));
    }
}
