/*
 * Each test builds a pawn shop with one shelf and a depot, then drives the depot through its
 * right, left and select buttons. After each press it checks the player's currency, the popup, the
 * collectible counts, the achievements, the saved keys and the depot's item list. Depot fills the
 * depot's fields, including its stock, the ring as its only pawn item, its sounds, spawn point,
 * screen, label and buttons. It then steps the host once, so currency, language and prefs must be
 * set before Depot is called. The constructor builds the HUD before any test runs.
 */
using System.Collections.Generic;
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

// The steal-and-sell depot and the pawn shop.
public class DepotTests : MediaTest
{
    /// <summary>
    /// The second argument to VendingTests.Item acts as the price here: soda costs 2, and
    /// Collectible gives every collectible a price of 5.
    /// </summary>
    readonly vendingItem soda = VendingTests.Item("Soda", 2);
    /// <summary>
    /// The jukebox and the TV are delivered-only. Buying one announces a delivery, spawns no clone
    /// and takes the item off the list.
    /// </summary>
    readonly vendingItem jukebox = Collectible("Old Jukebox Vending Item", "jukebox");
    readonly vendingItem tv = Collectible("Flatscreen TV Vending Item", "flatScreen");
    /// <summary>
    /// The camera is a collectible but not delivered-only. Buying it spawns a clone at the spawn
    /// point and leaves it on the list.
    /// </summary>
    readonly vendingItem camera = Collectible("Digital Camera Vending Item", "camera", delivered: false);
    readonly vendingItem ring = VendingTests.Item("Ring", 1);
    stealAndSellVendingDepotScript depot;
    AudioSource buzzer;

    public DepotTests() => Hud();

    /// <summary>
    /// The key in playerPrefID is the one collectibleManager saves under and the one the depot
    /// checks for owned items.
    /// </summary>
    static vendingItem Collectible(string name, string key, bool delivered = true)
    {
        vendingItem item = VendingTests.Item(name, 5);
        item.collectible = true;
        item.deliveredOnly = delivered;
        item.playerPrefID = key;
        return item;
    }

    void Depot(params vendingItem[] stock)
    {
        Build("Pawn Shop", go => go.AddComponent<pawnShopScript>().pawnItemPositions =
            new List<GameObject> { Child(go, "Shelf", new Vector3(5, 1, 0)) });
        Build("Depot", go =>
        {
            depot = go.AddComponent<stealAndSellVendingDepotScript>();
            // An empty call stocks soda, jukebox, tv and camera in that order, so one right press
            // from soda selects the jukebox and two select the TV.
            depot.vendingItems = stock.Length > 0 ? stock.ToList() : new List<vendingItem> { soda, jukebox, tv, camera };
            // The pawn items end up after the stock in vendingItems. That is why four stock items
            // count as five, and why going left from the first item reaches the ring.
            depot.pawnItems = new List<vendingItem> { ring };
            Set(depot, "soundSource", buzzer = Source(go));
            Set(depot, "selectSound", Source("Select", go.transform));
            Set(depot, "spawnSound", Source("Spawn", go.transform));
            Set(depot, "spawnPos", Child(go, "Spawn", new Vector3(0, 1, 1)));
            depot.image = Child(go, "Screen").AddComponent<Image>();
            depot.descrip = Label("Description");
            Button<stealAndSellLeftButton>(go);
            Button<stealAndSellRight>(go);
            Button<stealAndSellSelectButton>(go);
        });
        Host.Step();
    }

    /// <summary>
    /// Each button type exists once in the scene, so the first object of type T found is the one
    /// meant.
    /// </summary>
    void Press<T>() where T : IInteractive => ((IInteractive)Object.FindObjectOfType(typeof(T))).Interact();

    [Fact]
    public void ADeliveredCollectibleIsPaidAnnouncedMarkedAndTakenOffTheList()
    {
        // The jukebox costs 5, so 7 leaves 2 after the purchase. A currency of 4 in a later test
        // is one short.
        Progress.currency = 7;
        Depot();
        Press<stealAndSellRight>();
        Assert.Equal(jukebox.description, depot.descrip.text);
        Press<stealAndSellSelectButton>();
        Host.Step();

        Assert.Equal(2, Progress.currency);
        Assert.Equal(("Collectibles", "Your item will be delivered to your Apartment", true), Shown(Box));
        Assert.Null(GameObject.Find("Old Jukebox Vending Item(Clone)"));
        Assert.Equal((1, 0), (collectibleManager.instance.jukebox, collectibleManager.instance.camera));
        Assert.Contains("ACH_Jukebox", SteamUserStats.achieved);
        Assert.DoesNotContain(jukebox, depot.vendingItems);
        Assert.Equal(camera.description, depot.descrip.text);
        collectibleManager.instance.SaveData();
        Assert.Equal(1, FileBasedPrefs.GetInt("jukebox"));
    }

    [Fact]
    public void TheFlatScreenIsAnnouncedInTheLanguageAndTheCameraDropsAndStays()
    {
        Progress.language = "German";
        Progress.currency = 10;
        Depot();
        Press<stealAndSellRight>();
        Press<stealAndSellRight>();
        Press<stealAndSellSelectButton>();
        Assert.Equal(("Sammlerstücke", "Der Artikel wird zu dir nach Hause geliefert.", true), Shown(Box));
        Assert.Equal(1, collectibleManager.instance.flatScreen);
        Assert.Contains("ACH_Flatscreen", SteamUserStats.achieved);
        Assert.DoesNotContain(tv, depot.vendingItems);

        // The TV has left the list, so going left from where the display now stands lands on the
        // camera. Its purchase takes the remaining 5 of the 10.
        Press<stealAndSellLeftButton>();
        Press<stealAndSellSelectButton>();
        Host.Step();
        Assert.Equal(0, Progress.currency);
        Assert.Equal(1, collectibleManager.instance.camera);
        Assert.Equal(new Vector3(0, 1, 1), GameObject.Find("Digital Camera Vending Item(Clone)").transform.position);
        Assert.Contains(camera, depot.vendingItems);
    }

    [Fact]
    public void WithoutTheCostOnlyTheBuzzerSounds()
    {
        // A currency of 4 is below the price of 5, so nothing is bought, no popup opens and only
        // the buzzer plays.
        Progress.currency = 4;
        Depot();
        Press<stealAndSellRight>();
        Press<stealAndSellSelectButton>();
        Assert.Equal(4, Progress.currency);
        Assert.True(Played(buzzer));
        Assert.False(Shown(Box).open);
        Assert.Equal(0, collectibleManager.instance.jukebox);
    }

    [Fact]
    public void OwnedCollectiblesLeaveTheListAfterThreeSecondsByTheirKeys()
    {
        // Both keys are saved as owned before the depot is built. The camera's key is never set,
        // so the camera stays.
        FileBasedPrefs.SetInt("jukebox", 1);
        FileBasedPrefs.SetInt("flatScreen", 1);
        Depot(soda, tv, jukebox, camera);
        // At 2.9 s all five entries (four stock items plus the ring) remain; 0.2 s more passes the
        // 3 s mark and the two owned items are gone.
        Host.Seconds(2.9f);
        Assert.Equal(5, depot.vendingItems.Count);
        Host.Seconds(0.2f);
        Assert.Equal(new[] { soda, camera, ring }, depot.vendingItems);
    }

    [Fact]
    public void PawnedItemsStandInThePawnShopAndAreSoldLast()
    {
        Depot();
        Assert.Equal(new Vector3(5, 1, 0), GameObject.Find("Ring(Clone)").transform.position);
        // Going left from the first entry wraps around to the last one, the ring, and the screen
        // takes the ring's description and sprite.
        Press<stealAndSellLeftButton>();
        Assert.Equal(ring.description, depot.descrip.text);
        Assert.Same(ring.vendingImage, depot.image.sprite);
    }
}
