/*
 * Times the baked goods oven and the microwave against Host's simulated clock. Kitchen builds the
 * restaurant, the upgrade screen and the oven for a given day and power state, then steps once so
 * they start. InTheOven makes an item, steps so it starts, and only then sends it into the oven's
 * trigger. Front reads the oven's ready light, baking light and door flag together as one tuple.
 * The microwave tests build their own door and cook zone and time a heat cycle.
 */
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using Baked = bakedGoodsScript.Levels;

// The baked goods oven and the microwave.
public class OvenTests : KitchenTest
{
    bakedGoodsButtonScript button;
    bakedGoodsOvenScript oven;
    GameObject[] lights;

    /// <summary>
    /// Day 2 is the default; the tests that pass day 1 get the out-of-order message.
    /// </summary>
    void Kitchen(int day = 2, bool on = true)
    {
        progress.currentDay = day;
        Farm();
        Upgrades();
        (button, oven, lights) = Oven();
        // Power is set after the oven is built and before the step that starts it.
        button.isTurnedOn = on;
        Host.Step();
    }

    bakedGoodsScript InTheOven(string name, bool pie = false)
    {
        var item = Item(name, "Untagged", typeof(MeshRenderer), typeof(bakedGoodsScript)).GetComponent<bakedGoodsScript>();
        item.isPie = pie;
        // The item starts before it enters, so it is already set up when the oven takes it.
        Host.Step();
        Enter(oven.gameObject, item.gameObject);
        return item;
    }

    (bool ready, bool baking, bool open) Front() => (lights[0].activeSelf, lights[1].activeSelf, oven.GetComponentInParent<Animator>().GetBool("Open"));

    [Fact]
    public void CookiesAndPiesBakeInThirtyOneSecondsAndGoStaleHalfAMinuteAfterTheyAreDone()
    {
        // The checks bracket the times: raw at 29.5 s, cooked at 31.1 s, stale at 60.6 s, that is
        // 29.5 s after being found cooked.
        Kitchen();
        var cookie = InTheOven("Cookie(Clone)");
        var pie = InTheOven("Pie(Clone)", pie: true);
        button.Interact();
        // Right after the press: ready light off, baking light on, door closed.
        Assert.Equal((false, true, false), Front());

        Host.Seconds(29.5f);
        Assert.Equal(Baked.raw, cookie.levels);
        Host.Seconds(1.6f);
        Assert.Equal((Baked.cooked, "Finished Food Item", "Mat_Food_Cookie"), (cookie.levels, cookie.tag, Look(cookie)));
        Assert.Equal("Mat_Food_Pie", Look(pie));
        // The bake has ended: ready light on, baking light off, door open.
        Assert.Equal((true, false, true), Front());
        Host.Seconds(29.5f);
        Assert.Equal(Baked.stale, cookie.levels);
        NoErrors();
    }

    [Fact]
    public void WithTheOvenUpgradeABakeTakesFifteenSeconds()
    {
        // Saved before Kitchen, so the oven reads the upgrade as it starts.
        FileBasedPrefs.SetInt("upgrade_oven1", 1);
        Kitchen();
        var cookie = InTheOven("Cookie(Clone)");
        button.Interact();
        // The item cooks between 9.8 s and 10.2 s, but the oven keeps baking until between 14.8 s
        // and 15.2 s.
        Host.Seconds(9.8f);
        Assert.Equal(Baked.raw, cookie.levels);
        Host.Seconds(0.4f);
        Assert.Equal(Baked.cooked, cookie.levels);
        Host.Seconds(4.6f);
        Assert.Equal((false, true, false), Front());
        Host.Seconds(0.4f);
        Assert.Equal((true, false, true), Front());
    }

    [Fact]
    public void AnOvenUpgradeBoughtDuringPlayAlsoBakesItemsThatAlreadyExist()
    {
        Kitchen();
        var cookie = InTheOven("Cookie(Clone)");
        // The upgrade is applied with the cookie already inside; by 15.1 s both the oven and the
        // cookie are done.
        oven.SetUpgrade();
        button.Interact();
        Host.Seconds(15.1f);
        Assert.Equal((true, false, true), Front());
        Assert.Equal(Baked.cooked, cookie.levels);
    }

    [Fact]
    public void AnEmptyOvenSaysSo()
    {
        Kitchen();
        Says("English", "Cooking", "There's nothing in the oven!", button.Interact);
        Says("German", "Kochen", "Nichts im Ofen.", button.Interact);
        // A failed press leaves the start light on and the baking light off.
        Assert.Equal((true, false), (lights[0].activeSelf, lights[1].activeSelf));
    }

    [Fact]
    public void BeforeTheThirdDayTheOvenIsOutOfOrder()
    {
        Kitchen(day: 1);
        InTheOven("Cookie(Clone)");
        Says("English", "Out of Order", "This machine isn't working yet. Try again tomorrow", button.Interact);
        Says("Portuguese", "Não funciona", "Esta máquina ainda não está funcionando. Tente amanhã de novo", button.Interact);
        // On day 1 the sign can still be found; on day 2 with the power off, the next test finds
        // none.
        Assert.NotNull(GameObject.Find("Out of Order Sign Oven"));
        Assert.False(lights[1].activeSelf);
    }

    [Fact]
    public void ASwitchedOffOvenAsksForThePower()
    {
        Kitchen(on: false);
        InTheOven("Cookie(Clone)");
        Says("English", "Appliance Control", "You need to turn the appliances on", button.Interact);
        Says("Japanese", "主電源コントロール", "主電源をオンにする必要があります！", button.Interact);
        Assert.Null(GameObject.Find("Out of Order Sign Oven"));
        Assert.False(lights[1].activeSelf);
    }

    (microwaveScript oven, microwaveDoorScript door, GameObject zone) Microwave()
    {
        // The door and the trigger cook zone are children of the microwave.
        var oven = Build("Microwave", go =>
        {
            var m = go.AddComponent<microwaveScript>();
            m.items = new();
            Set(m, "microwaveLight", Off("Microwave Light"));
            Build("Microwave Door", d => { d.AddComponent<Animator>(); d.AddComponent<microwaveDoorScript>(); }, go.transform);
            Build("Cook Zone", z => { z.AddComponent<BoxCollider>().isTrigger = true; z.AddComponent<microwaveCookZone>(); }, go.transform);
        }).GetComponent<microwaveScript>();
        Host.Step();
        return (oven, oven.GetComponentInChildren<microwaveDoorScript>(), oven.transform.Find("Cook Zone").gameObject);
    }

    [Fact]
    public void ClosingTheMicrowaveOnFoodHeatsItForThirtySecondsAndThenTheDoorOpens()
    {
        var (microwave, door, zone) = Microwave();
        var burrito = Immersive("Burrito", canBurn: true);
        var doorAnim = door.GetComponent<Animator>();
        Host.Step();
        door.Interact();
        Assert.True(doorAnim.GetBool("Open"));
        Enter(zone, burrito.gameObject);
        door.Interact();
        Host.Seconds(1.2f);
        // 1.2 s after closing: the burrito is hot, the light can be found, and the door is closed.
        Assert.Equal((true, true, false), (burrito.hot, GameObject.Find("Microwave Light") != null, doorAnim.GetBool("Open")));
        // A press while running leaves the door closed.
        door.Interact();
        Assert.False(doorAnim.GetBool("Open"));

        // At 22.2 s the burrito is burnt and its material colour has turned grey.
        Host.Seconds(21f);
        Assert.True(burrito.burnt);
        Assert.Equal(Color.grey, burrito.GetComponent<MeshRenderer>().sharedMaterial.GetColor("_Color"));
        // At 31.2 s heating has stopped, the burrito is no longer hot, the door has opened and the
        // light is gone.
        Host.Seconds(9f);
        Assert.Equal((false, false, true), (burrito.hot, microwave.isRunning, doorAnim.GetBool("Open")));
        Assert.Null(GameObject.Find("Microwave Light"));
        NoErrors();
    }

    [Fact]
    public void ClosingTheMicrowaveOnNothingItCanHeatStartsNothing()
    {
        var (microwave, door, zone) = Microwave();
        door.Interact();
        // A plain item has no immersiveItemScript, so the microwave collects nothing and does not
        // run.
        Enter(zone, Item("Paper"));
        door.Interact();
        Host.Seconds(2f);
        Assert.Empty(microwave.items);
        Assert.False(microwave.isRunning);
    }
}
