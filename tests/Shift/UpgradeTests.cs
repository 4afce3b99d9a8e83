/*
 * Tests the upgrade shop that Shop(tokenCount) builds next to a bakery oven. Each purchase spends
 * one token from progress, saves "upgrade_<name>" as 1 in FileBasedPrefs, sets the matching public
 * has-flag and rewrites the token and owned-upgrade texts. A refusal shows a popup and saves
 * nothing. The kitchen tests build a grill, a soda machine or an oven and let Host.Seconds run, to
 * see whether a bought upgrade changes the result at a fixed time. The order upgrade is checked
 * across Reload, so the saved flag carries into the next scene's order timer.
 */
using System;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The restaurant upgrade shop and what the upgrades change in the kitchen.
public class UpgradeTests : RestaurantTest
{
    restaurantUpgradeSystem shop;
    TMPro.TextMeshProUGUI tokens, owned;
    bakedGoodsOvenScript oven;

    void Shop(int tokenCount)
    {
        // Tokens are set on progress before the shop exists; after one purchase, progress.tokens
        // and the "tokens" save both hold one less.
        progress.tokens = tokenCount;
        // The oven is built before the shop; the saved-upgrades test expects oven.upgrade1 to be
        // set once the shop has started with oven1 saved.
        oven = Build("Oven", go =>
        {
            go.AddComponent<Animator>();
            var o = go.AddComponent<bakedGoodsOvenScript>();
            Set(o, "buttons", new[] { new GameObject("Bake Button"), new GameObject("Baking Light") });
            foreach (string f in new[] { "cooking", "openSound", "closeSound", "buzz" }) Set(o, f, Sound(f));
        }).GetComponent<bakedGoodsOvenScript>();
        tokens = Label("Token Text");
        owned = Label("Upgrade Text");
        shop = Build("Upgrade Screen", go =>
        {
            var u = go.AddComponent<restaurantUpgradeSystem>();
            u.tokenText = tokens;
            Set(u, "upgradeText", owned);
            Set(u, "cashRegisterSound", Sound("Cash Register"));
        }).GetComponent<restaurantUpgradeSystem>();
        // A clip is needed for the register sound to report isPlaying after a purchase.
        Get<AudioSource>(shop, "cashRegisterSound").clip = Clip("Ka-ching");
        Host.Step();
    }

    /// <summary>
    /// Any name not listed falls through to Event1, which is how "event1" is pressed.
    /// </summary>
    Action Button(string upgrade) => upgrade switch
    {
        "grill1" => shop.Grill1, "grill2" => shop.Grill2, "drink1" => shop.Drink1, "drink2" => shop.Drink2,
        "oven1" => shop.Oven1, "order1" => shop.Order1, _ => shop.Event1,
    };

    [Fact]
    public void ATokenBuysAnUpgradeThatIsSavedListedAndOwned()
    {
        Shop(tokenCount: 3);
        shop.Grill1();
        Assert.Equal(1, FileBasedPrefs.GetInt("upgrade_grill1", 0));
        Assert.Equal(2, FileBasedPrefs.GetInt("tokens", 0));
        Assert.True(shop.hasGrill1);
        Assert.Equal("Upgrade Tokens: 2", tokens.text);
        // The owned list holds one bullet block per upgrade, each ending in a newline.
        Assert.Equal("• Grill Upgrade 1\nMeat cooks 20% faster\n", owned.text);
        Assert.True(Get<AudioSource>(shop, "cashRegisterSound").isPlaying);
        NoErrors();
    }

    [Theory]
    [InlineData("grill2", "hasGrill2", "• Grill Upgrade 2\nMeat cooks 50% faster\n")]
    [InlineData("drink1", "hasDrink1", "• Drink upgrade 1. Drinks pour 20% faster\n")]
    [InlineData("drink2", "hasDrink2", "• Drink upgrade 2. Drinks pour 50% faster\n")]
    [InlineData("oven1", "hasOven1", "• Oven upgrade 1. Baked goods cook 20% faster\n")]
    [InlineData("order1", "hasOrderTimer", "• Order timer extension 1. An extra 30 seconds for orders\n")]
    [InlineData("event1", "hasEventTimer", "• Event timer extension 1. An extra 30 seconds for events\n")]
    public void EachUpgradeTakesOneTokenAndIsSavedUnderItsName(string upgrade, string flag, string line)
    {
        Shop(tokenCount: 1);
        Button(upgrade)();
        Assert.Equal(1, FileBasedPrefs.GetInt("upgrade_" + upgrade, 0));
        Assert.Equal(0, progress.tokens);
        // Type.GetField(string) finds only public fields, so each flag named here must be a public
        // bool on the shop.
        Assert.True((bool)typeof(restaurantUpgradeSystem).GetField(flag).GetValue(shop));
        Assert.Equal(line, owned.text);
    }

    [Theory]
    [InlineData("English", "Restaurant Upgrades", "You don't have enough upgrade tokens!", "Upgrade Tokens: 0")]
    [InlineData("Spanish", "Mejoras del restaurante", "¡Necesitas más fichas!", "Fichas de mejora: 0")]
    public void WithoutATokenNothingIsBought(string language, string title, string refusal, string label)
    {
        progress.language = language;
        Shop(tokenCount: 0);
        // With no token, the shop shows only the refusal popup in the chosen language; the label
        // is rewritten as 0 and nothing is saved.
        shop.Grill1();
        Assert.Equal((title, refusal, true), Shown(popup));
        Assert.Equal(label, tokens.text);
        Assert.False(shop.hasGrill1);
        Assert.Equal(0, FileBasedPrefs.GetInt("upgrade_grill1", 0));
    }

    [Fact]
    public void AnUpgradeIsBoughtOnlyOnce()
    {
        Shop(tokenCount: 2);
        shop.Order1();
        // The second press is refused, so two tokens become one, not zero.
        shop.Order1();
        Assert.Equal(("Restaurant Upgrades", "You already own this upgrade!", true), Shown(popup));
        Assert.Equal(1, progress.tokens);
    }

    [Fact]
    public void TheShopShowsWhatIsSavedWhenItOpens()
    {
        progress.language = "German";
        FileBasedPrefs.SetInt("upgrade_drink1", 1);
        FileBasedPrefs.SetInt("upgrade_oven1", 1);
        // Both looks are saved, yet only sci-fi is expected to be active.
        FileBasedPrefs.SetInt("visual_retro", 1);
        FileBasedPrefs.SetInt("visual_scifi", 1);
        Shop(tokenCount: 4);
        Assert.True(shop.hasDrink1 && shop.hasOven1);
        Assert.False(shop.hasGrill1);
        Assert.Equal("• Getränke-Upgrade 1:\n Becher füllen sich 20 % schneller.\n• Ofen-Upgrade 1:\n Backwaren sind 20 % schneller fertig.\n", owned.text);
        Assert.True(shop.isScifi);
        Assert.False(shop.isRetro);
        Assert.True(oven.upgrade1);
        // Recounting gives 4 again; the label stays in English here even though German is chosen.
        shop.CalculateTokens();
        Assert.Equal("Upgrade Tokens: 4", tokens.text);
    }

    [Theory]
    [InlineData(false, 10f)]
    [InlineData(true, 15f)]
    public void TheGrillUpgradeCooksMeatFaster(bool bought, float cookedAfterTenSeconds)
    {
        Shop(tokenCount: 1);
        if (bought) shop.Grill1();
        var grill = Build("Grill Top", go =>
        {
            go.tag = "CookZone_Burger";
            go.AddComponent<BoxCollider>();
            go.AddComponent<grilltopScript>().grillOn = true;
        });
        var patty = Build("Patty", go =>
        {
            go.tag = "Meat";
            go.AddComponent<AudioSource>();
            go.AddComponent<Rigidbody>();
            go.AddComponent<MeshRenderer>();
            var cook = go.AddComponent<cook_BurgerScript>();
            cook.sounds = new[] { Clip("Sizzle"), Clip("Sizzle Cooked"), Clip("Sizzle Burnt"), Clip("Sizzle On Fire") };
            Set(cook, "grease", Add<ParticleSystem>("Grease"));
        }).GetComponent<cook_BurgerScript>();
        Host.Step();
        // A single downward contact puts the patty on the lit grill; after 10 s, cookingLevel
        // rounds to 10 without the upgrade and to 15 with it, 1.5 times the rate.
        Host.Collide(patty.gameObject, grill.GetComponent<Collider>(), patty.transform.position, Vector3.down);
        Host.Seconds(10f);
        Assert.Equal(cookedAfterTenSeconds, patty.cookingLevel, 0);
    }

    [Theory]
    [InlineData(false, false)]
    [InlineData(true, true)]
    public void TheDrinkUpgradePoursASodaInThreeSeconds(bool bought, bool pouredAfterThreeSeconds)
    {
        // Unlike the other kitchen tests, the soda machine runs inside a full day-1 restaurant.
        Restaurant(day: 1);
        Shop(tokenCount: 1);
        if (bought) shop.Drink1();
        var machine = Build("Soda Machine", go =>
        {
            go.AddComponent<AudioSource>();
            var m = go.AddComponent<drinkMachineScript>();
            m.isTurnOn = true;
            Set(m, "fillPositions", new[] { At("Nozzle", 1f, 1f) });
            Set(m, "cupToSpawn", Resources.Load<GameObject>("Food/Soft Drink"));
        });
        Host.Step();
        var cup = Build("Empty Soft Drink", go =>
        {
            go.AddComponent<Rigidbody>();
            go.AddComponent<BoxCollider>();
        });
        // After 3.1 s, a bought upgrade has already replaced the empty cup with a Soft
        // Drink(Clone); without it, the cup is still there.
        Host.Collide(machine, cup.GetComponent<Collider>(), Vector3.zero, Vector3.down);
        Host.Seconds(3.1f);
        Assert.Equal(pouredAfterThreeSeconds, Shows("Soft Drink(Clone)"));
        Assert.Equal(pouredAfterThreeSeconds, cup == null);
    }

    [Theory]
    [InlineData(false, false)]
    [InlineData(true, true)]
    public void TheOvenUpgradeBakesInFifteenSeconds(bool bought, bool doneAfterSixteenSeconds)
    {
        Shop(tokenCount: 1);
        if (bought) shop.Oven1();
        var cookie = Build("Cookie", go =>
        {
            go.AddComponent<MeshRenderer>();
            go.AddComponent<BoxCollider>();
            go.AddComponent<bakedGoodsScript>();
        });
        Host.Step();
        // SendMessage calls the oven's OnTriggerEnter by hand to place the cookie, then baking
        // starts; the Open bool after 16 s marks it done.
        oven.SendMessage("OnTriggerEnter", cookie.GetComponent<Collider>());
        oven.StartBaking();
        Host.Seconds(16f);
        Assert.Equal(doneAfterSixteenSeconds, oven.GetComponent<Animator>().GetBool("Open"));
    }

    [Fact]
    public void TheOrderUpgradeGivesTheNextShiftsOrdersTwoAndAHalfMinutes()
    {
        Shop(tokenCount: 1);
        shop.Order1();
        // Reload keeps the saved upgrade, so the fresh scene's order timer reads 2:29 one step
        // after it starts.
        Reload();
        Restaurant();
        orderTimer.StartOrderTimer();
        Host.Step();
        Assert.Equal("2:29", Get<TMPro.TextMeshProUGUI>(orderTimer, "timerText").text);
    }
}
