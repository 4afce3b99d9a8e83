/*
 * Checks two ways money enters play: a coin colliding with the cash register, and interacting with
 * a machine dollar. It also checks a value read through the IValue interface. The register is
 * expected to destroy only the usable coin and to play its sound.
 */
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Money on the counter: coins into the register, dollars from machines, valued things.
public class MoneyTests : RestaurantTest
{
    [Fact]
    public void ACoinDroppedOnTheRegisterIsTakenButNotAnUnusableOne()
    {
        var register = Build("Cash Register", go =>
        {
            go.AddComponent<AudioSource>();
            Set(go.AddComponent<cashRegisterMoneyScript>(), "clips", new[] { Clip("Cha-ching") });
        });
        Host.Step();
        // The two coins differ only in isUsable.
        GameObject Coin(bool usable) => Build("Coin", go =>
        {
            go.AddComponent<BoxCollider>();
            go.AddComponent<currencyScript>().isUsable = usable;
        });
        var coin = Coin(usable: true);
        var token = Coin(usable: false);
        Host.Collide(register, coin.GetComponent<Collider>(), Vector3.zero, Vector3.down);
        Host.Collide(register, token.GetComponent<Collider>(), Vector3.zero, Vector3.down);
        // One step lets the destruction take effect before the null checks.
        Host.Step();
        Assert.True(coin == null);
        Assert.True(token != null);
        Assert.True(register.GetComponent<AudioSource>().isPlaying);
        NoErrors();
    }

    [Fact]
    public void AMachineDollarAddsItsWorthAndAValuedThingIsWorthItsValue()
    {
        Hud();
        // A worth of 1.6 shows as "$2.00" on the money label after one step, and the dollar object
        // is destroyed.
        var dollar = Build("Dollar", go => go.AddComponent<machineDollar>().worth = 1.6f);
        // Read through IValue, the watch reports its moneyValue of 25.
        IValue watch = Build("Gold Watch", go => go.AddComponent<standaloneValueScript>().moneyValue = 25).GetComponent<IValue>();
        Host.Step();
        Assert.Equal(25, watch.value);
        dollar.GetComponent<machineDollar>().Interact();
        Host.Step();
        Assert.Equal("$2.00", Money.text);
        Assert.True(dollar == null);
    }
}
