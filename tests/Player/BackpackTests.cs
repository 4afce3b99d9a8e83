// The backpack: storing the held item (newPlayerInteraction), the backpack menu
// (newBackpackScript), the world backpack (backpackScript) and backpackInventoryControl.
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class BackpackTests : PlayerTest
{
    /// <summary>
    /// Force-equips a new item and waits half a second before returning it, giving the same delay
    /// before every following key press.
    /// </summary>
    GameObject Held(string name, params System.Type[] scripts)
    {
        GameObject item = Item(name, Vector3.zero, "Equippable", scripts);
        Hands.ForceEquip(item);
        Host.Seconds(0.5f);
        return item;
    }

    /// <summary>
    /// The first Backpack press stores the held item: it is hidden, parented to the progress
    /// object, removed from the hands and listed in the menu. With empty hands, the same key opens
    /// the menu and pauses the player. After 0.6 s, ButtonSelect returns the box and closes and
    /// unpauses everything.
    /// </summary>
    [Fact]
    public void AHeldItemGoesIntoTheBackpackAndComesBackFromTheMenu()
    {
        Player();
        Progress.hasBackpack = 1;
        Host.Step();
        GameObject box = Held("Box");
        Key(KeybindingActions.Backpack);
        Assert.Equal(new[] { box }, Progress.backpackContents);
        Assert.Equal((false, Progress.transform, null), (box.activeSelf, box.transform.parent, Hands.currentItem));
        Assert.Equal("Box", Pack.menu.itemList.Single().itemTitle);

        Key(KeybindingActions.Backpack);
        Assert.Equal((true, true, true), (Pack.backpackMode, Hands.backpackCanvas.activeSelf, Helper.playerIsPaused));
        Host.Seconds(0.6f);
        Pack.ButtonSelect();
        Host.Seconds(0.5f);
        Assert.Same(box, Hands.currentItem);
        Assert.True(box.activeSelf);
        Assert.Empty(Progress.backpackContents);
        Assert.Equal((false, false, false), (Pack.backpackMode, Hands.backpackCanvas.activeSelf, Helper.playerIsPaused));
        Clean();
    }

    /// <summary>
    /// Two items are stored, and the cup, listed second, is reached with ForwardClick, taken out
    /// and thrown. The box left behind must still come out of the reopened menu.
    /// </summary>
    [Fact]
    public void TakingOutTheLastListedItemStillLetsTheOtherOneOut()
    {
        Player();
        Progress.hasBackpack = 1;
        Host.Step();
        GameObject box = Held("Box");
        Key(KeybindingActions.Backpack);
        GameObject cup = Held("Cup");
        Key(KeybindingActions.Backpack);
        // This press comes with empty hands, so it opens the menu instead of storing anything.
        Key(KeybindingActions.Backpack);
        Host.Seconds(0.6f);
        Pack.menu.ForwardClick();
        Pack.ButtonSelect();
        Host.Seconds(0.5f);
        Assert.Same(cup, Hands.currentItem);
        Key(KeybindingActions.Throw);
        Host.Seconds(0.6f);

        Key(KeybindingActions.Backpack);
        Host.Seconds(0.6f);
        Pack.ButtonSelect();
        Host.Seconds(0.5f);
        Assert.Same(box, Hands.currentItem);
        Assert.Empty(Progress.backpackContents);
        Clean();
    }

    /// <summary>
    /// Contents already held in progress before the player exists are listed in their original
    /// order after two steps.
    /// </summary>
    [Fact]
    public void TheMenuListsWhatTheBackpackHeldBeforeTheScene()
    {
        Player();
        Progress.backpackContents.Add(new GameObject("Coffee"));
        Progress.backpackContents.Add(new GameObject("Radio"));
        Host.Step(2);
        Assert.Equal(new[] { "Coffee", "Radio" }, Pack.menu.itemList.Select(i => i.itemTitle));
        Clean();
    }

    /// <summary>
    /// Each refusal shows a notice in the current language and changes nothing. The cases are an
    /// empty backpack, a held burger bomb, which stays in the hands, and a backpack already holding
    /// eight items, which stays at eight.
    /// </summary>
    [Fact]
    public void TheBackpackRefusesWhenEmptyFullOrForABurgerBomb()
    {
        Player();
        Progress.hasBackpack = 1;
        Host.Seconds(0.6f);
        Key(KeybindingActions.Backpack);
        Assert.Equal(("Backpack Management", "Place items in your backpack first", true), Shown(Note));
        Progress.language = "Spanish";
        Key(KeybindingActions.Backpack);
        Assert.Equal(("Gestión de la mochila", "Mete antes algunos objetos.", true), Shown(Note));

        GameObject bomb = Held("Burger Bomb", typeof(burgerBombScript));
        Key(KeybindingActions.Backpack);
        Assert.Equal(("Bomburguesas", "Esto es demasiado peligroso para guardarlo en la mochila.", true), Shown(Note));
        Progress.language = "English";
        Key(KeybindingActions.Backpack);
        // In English, the bomb notice uses the item's name as its title.
        Assert.Equal(("Burger Bomb", "This item is too dangerous to store in the backpack!", true), Shown(Note));
        Assert.Same(bomb, Hands.currentItem);

        for (int i = 0; i < 8; i++) Progress.backpackContents.Add(new GameObject("Stored" + i));
        Key(KeybindingActions.Backpack);
        Assert.Equal(("Backpack Management", "Your Backpack is full! Take some items out first", true), Shown(Note));
        Assert.Equal(8, Progress.backpackContents.Count);
        Clean();
    }

    /// <summary>
    /// Nine loose items touch the world backpack. The first eight are hidden and parented to it,
    /// and the ninth is refused with a full notice.
    /// </summary>
    [Fact]
    public void TheWorldBackpackBagsEightItemsAndDropsTheOldestFirst()
    {
        PlayerCanvas();
        GameObject pack = Item("Backpack", new Vector3(0f, 1f, 0f), "Crafted Item", typeof(backpackScript));
        var bag = pack.GetComponent<backpackScript>();
        GameObject[] items = Enumerable.Range(0, 9).Select(i => Item("Loose" + i, Vector3.zero, i % 2 == 0 ? "Equippable" : "Meat")).ToArray();
        Host.Seconds(0.9f);
        foreach (GameObject item in items) pack.SendMessage("OnTriggerEnter", item.GetComponent<Collider>());
        Assert.Equal(items.Take(8), bag.containedItems);
        Assert.True(items.Take(8).All(i => !i.activeSelf && i.transform.parent == pack.transform));
        Assert.Equal(("Backpack Full", "It's too full! Take some items out first", true), Shown(Note));
        Progress.language = "German";
        pack.SendMessage("OnTriggerEnter", items[8].GetComponent<Collider>());
        Assert.Equal(("Rucksack voll", "Da passt nichts mehr rein! Nimm erst etwas heraus!", true), Shown(Note));

        // Interact drops the oldest item first: items[0] is placed 0.25 above the pack at (0, 1,
        // 0) and pushed upward.
        bag.Interact();
        Assert.Equal((true, null, new Vector3(0f, 1.25f, 0f)), (items[0].activeSelf, items[0].transform.parent, items[0].transform.position));
        Assert.True(items[0].GetComponent<Rigidbody>().velocity.y > 0f);
        // An immediate second Interact drops nothing, which is why the count is still 7 and why
        // the loop below waits 0.9 s between drops.
        bag.Interact();
        Assert.Equal(7, bag.containedItems.Count);
        // The seven waited drops empty the bag, and the empty notice then shows.
        for (int i = 0; i < 7; i++) { Host.Seconds(0.9f); bag.Interact(); }
        Assert.Equal(("Rucksack leer", "Da drin herrscht gähnende Leere. Fülle ihn erst mit ein paar Sachen.", true), Shown(Note));
        Progress.language = "English";
        bag.Interact();
        Assert.Equal(("Backpack Empty", "It's completely empty, fill it with items then equip it by touching it", true), Shown(Note));

        // A collider named Main Character touching the pack equips it. hasBackpack becomes 1,
        // progress keeps the pack, the world copy hides and the HUD icon shows.
        var player = new GameObject("Main Character").AddComponent<CapsuleCollider>();
        pack.SendMessage("OnTriggerEnter", player);
        Assert.Equal((1, pack, false), (Progress.hasBackpack, Progress.backpack, pack.activeSelf));
        Assert.True(Hud.backPackIcon.activeSelf);
        Clean();
    }

    /// <summary>
    /// Interacting with a backpackInventoryControl placed ahead pauses the player, unlocks the
    /// cursor and makes it visible.
    /// </summary>
    [Fact]
    public void TheInventoryControlPausesThePlayerAndFreesTheCursor()
    {
        Player();
        Item("Inventory Box", Ahead(), "Untagged", typeof(backpackInventoryControl));
        Host.Step();
        Key(KeybindingActions.Interact);
        Assert.True(Helper.playerIsPaused);
        Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));
        Clean();
    }
}
