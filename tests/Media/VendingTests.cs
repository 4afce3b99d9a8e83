/*
 * Exercises the vending and coffee machines through their buttons. Machine builds a
 * vendingMachineScript holding the four items and wires its sounds, dispense spot, screen image,
 * description label and three button components, then steps once. Press calls Interact on the
 * first object of a button type, Browse presses right until the description names an item, and
 * OnScreen maps selectionIndex back into items. Money and language go through Progress,
 * achievements through SteamUserStats.
 */
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

// The vending and coffee machines.
public class VendingTests : MediaTest
{
    /// <summary>
    /// Order matters: Soda, Chips, Candy and Gum cost 3, 2, 1 and 4, so Soda follows Gum and Gum
    /// precedes Soda when the selection wraps.
    /// </summary>
    readonly vendingItem[] items = { Item("Soda", 3), Item("Chips", 2), Item("Candy", 1), Item("Gum", 4) };
    vendingMachineScript vms;
    AudioSource buzzer, select;

    /// <summary>
    /// xUnit makes a new instance for each test, so every test gets its own HUD.
    /// </summary>
    public VendingTests() => Hud();

    internal static vendingItem Item(string name, int cost)
    {
        var item = ScriptableObject.CreateInstance<vendingItem>();
        item.name = name;
        item.cost = cost;
        // These texts follow the pattern the asserts compare against, such as "Soda for $3" and
        // "Gum por $4".
        item.description = name + " for $" + cost;
        item.spanish = name + " por $" + cost;
        item.vendingImage = Resources.Load<Sprite>("Vending/" + name);
        item.item = Resources.Load<GameObject>("Vending/" + name);
        return item;
    }

    void Machine(bool coffee = false)
    {
        Build("Vending Machine", go =>
        {
            vms = go.AddComponent<vendingMachineScript>();
            Set(vms, "vendingItems", items);
            Set(vms, "soundSource", buzzer = Source(go));
            Set(vms, "selectSound", select = Source("Select Sound", go.transform));
            Set(vms, "dispenseSpot", Child(go, "Dispense Spot", new Vector3(0, 1, 2)));
            vms.image = Child(go, "Screen").AddComponent<Image>();
            vms.descrip = Label("Description");
            vms.isCoffeeMachine = coffee;
            Button<vendingMachineRightButton>(go);
            Button<vendingMachineLeftButton>(go);
            Button<vendingMachineSelectButton>(go);
        });
        Host.Step();
    }

    void Press<T>() where T : IInteractive => ((IInteractive)Object.FindObjectOfType(typeof(T))).Interact();

    vendingItem OnScreen => items[vms.selectionIndex];

    /// <summary>
    /// If no description starts with item, this loop never ends.
    /// </summary>
    void Browse(string item)
    {
        while (!vms.descrip.text.StartsWith(item)) Press<vendingMachineRightButton>();
    }

    /// <summary>
    /// Worked example: from Gum, one right press wraps to Soda. Buying it with 5 leaves 2, shown as
    /// $2.00, and the clone lands on the dispense spot at (0, 1, 2).
    /// </summary>
    [Fact]
    public void BrowsingAndBuyingTakesTheMoneyDropsTheItemAndGivesTheAchievement()
    {
        Progress.currency = 5;
        Machine();
        Browse("Gum");
        Press<vendingMachineRightButton>();
        Assert.Equal("Soda for $3", vms.descrip.text);
        Assert.Same(items[0].vendingImage, vms.image.sprite);

        Press<vendingMachineSelectButton>();
        Host.Step();
        Assert.Equal(2, Progress.currency);
        Assert.Equal("$2.00", Money);
        Assert.Equal(new Vector3(0, 1, 2), GameObject.Find("Soda(Clone)").transform.position);
        Assert.Contains("ACH_Vending", SteamUserStats.achieved);
        Assert.True(Played(select));
    }

    /// <summary>
    /// 2 is below Soda's cost of 3, so nothing is charged and nothing is spawned.
    /// </summary>
    [Fact]
    public void WithoutTheCostTheBuzzerSoundsAndNothingDrops()
    {
        Progress.currency = 2;
        Machine();
        Browse("Soda");
        Press<vendingMachineSelectButton>();
        Host.Step();
        Assert.Equal(2, Progress.currency);
        Assert.True(Played(buzzer));
        Assert.Null(GameObject.Find("Soda(Clone)"));
        Assert.Empty(SteamUserStats.achieved);
    }

    [Fact]
    public void PreviousWrapsToTheLastItemInTheChosenLanguage()
    {
        Progress.language = "Spanish";
        Machine();
        Browse("Soda");
        Press<vendingMachineLeftButton>();
        Assert.Equal("Gum por $4", vms.descrip.text);
    }

    /// <summary>
    /// Chips cost 2 and 10 drops only to 8, so the second press during brewing is not charged. The
    /// cup appears between 10.9 and 11.1 s, and only one.
    /// </summary>
    [Fact]
    public void CoffeeIsPaidAtOnceAndDropsAfterElevenSecondsOneCupAtATime()
    {
        Progress.currency = 10;
        Machine(coffee: true);
        Browse("Chips");
        Press<vendingMachineSelectButton>();
        Press<vendingMachineSelectButton>();
        Assert.Equal(8, Progress.currency);
        Host.Seconds(10.9f);
        Assert.Null(GameObject.Find("Chips(Clone)"));
        Host.Seconds(0.2f);
        Assert.Equal(1, Count("Chips(Clone)"));
    }

    /// <summary>
    /// While scrambling, the selection changes within 0.41 s and the description follows it; after
    /// StopScramble it holds. SelectOverride then drops one of each of the four items and leaves
    /// the zero balance alone.
    /// </summary>
    [Fact]
    public void TheHackScramblesTheScreenThenDropsTheFirstFourFree()
    {
        Progress.currency = 0;
        Machine();
        vms.StartScramble();
        vendingItem before = OnScreen;
        Host.Seconds(0.41f);
        Assert.NotSame(before, OnScreen);
        Assert.Equal(OnScreen.description, vms.descrip.text);
        vms.StopScramble();
        before = OnScreen;
        Host.Seconds(1f);
        Assert.Same(before, OnScreen);

        vms.SelectOverride();
        Host.Step();
        Assert.All(items, i => Assert.Equal(1, Count(i.name + "(Clone)")));
        Assert.Contains("ACH_Phreaky", SteamUserStats.achieved);
        Assert.Equal(0, Progress.currency);
    }

    [Fact]
    public void TheMachineKnowsWhenThePlayerStandsAtIt()
    {
        Collider player = Player();
        Machine();
        var detector = Child(vms.gameObject, "Detector").AddComponent<vendingDetectCurrency>();
        Host.Step();
        // Entering the detector's trigger sets isActive and leaving it clears it.
        detector.SendMessage("OnTriggerEnter", player);
        Assert.True(vms.isActive);
        detector.SendMessage("OnTriggerExit", player);
        Assert.False(vms.isActive);
    }
}
