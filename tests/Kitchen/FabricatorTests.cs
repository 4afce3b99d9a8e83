/*
 * Tests a three-slot fabricator. Fabricator builds the machine with the four recipes and the
 * references it needs, Load feeds it named loose items, and Saved reads the fab1 to fab3 save keys
 * back. The tests check four things: loaded items are mirrored into those keys; they are cooked
 * into a gadget only when that recipe's progress flag is set; entries are filtered by tag and by
 * parent; and saved items come back on start. Progress flags and prefs are written before
 * Fabricator is called, because the restore test reads its results right after that call.
 */
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The fabricator takes three loose items, keeps them in the save, and cooks the ones that
// match an unlocked recipe into a gadget.
public class FabricatorTests : KitchenTest
{
    // The recipe assets, in the machine's fixed order: burger bomb, keypad hacker, chip fryer,
    // superfood.
    static readonly string[][] Recipes =
    {
        new[] { "Tomato", "BurgerPatty", "Firecracker" },
        new[] { "Calculator", "Wires", "Battery" },
        new[] { "Fries", "Hard Hat", "Battery" },
        new[] { "Lettuce", "Tomato", "Onion" },
    };

    blueprintMachineScript Fabricator()
    {
        var machine = Build("Fabricator", go =>
        {
            var m = go.AddComponent<blueprintMachineScript>();
            m.currentItems = new();
            // Recipe order follows Recipes, and the tests tie each index to an unlock flag: index
            // 0 (burger bomb) to rec2, 1 (keypad hacker) to rec1, 2 (chip fryer) to rec3.
            m.recipes = Recipes.Select(r =>
            {
                var recipe = ScriptableObject.CreateInstance<blueprintRecipe>();
                recipe.ingredients = r.ToList();
                return recipe;
            }).ToList();
            Set(m, "itemDisplayRoot", go.AddComponent<Animator>());
            // itemSpawnPos at (0, 1, 2) is where the finished gadget is expected to appear.
            Set(m, "itemSpawnPos", Spot("Item Spawn", new Vector3(0f, 1f, 2f)));
            // Three display children, Display 0 to 2, placed at x = 0, 1 and 2; the third loaded
            // item is expected to be parented to Display 2.
            Set(m, "displayPositions", Enumerable.Range(0, 3).Select(i => Build("Display " + i, d => d.transform.position = new Vector3(i, 1f, 0f), go.transform)).ToArray());
            Set(m, "door", Build("Fabricator Door", d => d.AddComponent<Animator>(), go.transform).GetComponent<Animator>());
            Set(m, "fabricatorLight", go.AddComponent<Light>());
            Set(m, "microwaveEmission", go.AddComponent<MeshRenderer>());
            Set(m, "auraLight", go.AddComponent<Aura2API.AuraLight>());
            foreach (string sound in new[] { "doorOpen", "doorShut", "cook", "itemComplete" }) Set(m, sound, go.AddComponent<AudioSource>());
            Set(m, "cookSounds", new[] { Clip("Fabricate") });
            Set(m, "finishedSmoke", Build("Smoke", s => s.AddComponent<ParticleSystem>(), go.transform).GetComponent<ParticleSystem>());
            // objectSpawnPoint at (0, 3, 0) is where items restored from the save are expected to
            // appear.
            Set(m, "objectSpawnPoint", Spot("Object Spawn", new Vector3(0f, 3f, 0f)));
        }).GetComponent<blueprintMachineScript>();
        // The restore test looks for saved items right after this wait, so prefs must be written
        // before Fabricator is called.
        Host.Seconds(2.1f);
        return machine;
    }

    static GameObject[] Load(blueprintMachineScript machine, params string[] names)
    {
        // Each name gets a (Clone) suffix and the Sandwich Topping tag; the save is expected to
        // hold it without the suffix, so Tomato(Clone) saves as Tomato.
        var items = names.Select(n => Item(n + "(Clone)", "Sandwich Topping")).ToArray();
        foreach (GameObject item in items)
        {
            Enter(machine.gameObject, item);
            // Entries are half a second apart, so three items take 1.5 seconds in total.
            Host.Seconds(0.5f);
        }
        return items;
    }

    /// <summary>
    /// Reads the three slots in order, with an empty default, so a cleared slot and a never-set
    /// slot read the same.
    /// </summary>
    static string[] Saved() => new[] { "fab1", "fab2", "fab3" }.Select(k => FileBasedPrefs.GetString(k, "")).ToArray();

    [Fact]
    public void ThreeItemsOfTheUnlockedBurgerBombRecipeAreFabricatedIntoABurgerBomb()
    {
        progress.rec2 = 1;
        var machine = Fabricator();
        var items = Load(machine, "Firecracker", "Tomato", "BurgerPatty");
        // The save keeps load order, not recipe order: Firecracker is saved first though it is the
        // recipe's third ingredient.
        Assert.Equal(new[] { "Firecracker", "Tomato", "BurgerPatty" }, Saved());
        Assert.Equal(machine.transform.Find("Display 2"), items[2].transform.parent);
        Assert.True(machine.isCooking);

        // One second after loading, the items are expected destroyed; 4.6 more, 5.6 in all, and
        // the bomb sits at itemSpawnPos.
        Host.Seconds(1f);
        Assert.All(items, i => Assert.True(i == null));
        Host.Seconds(4.6f);
        var bomb = GameObject.Find("Burger Bomb(Clone)");
        Assert.Equal(new Vector3(0f, 1f, 2f), bomb.transform.position);
        Assert.Contains("ACH_Burgerbomb", SteamUserStats.achieved);
        // The slots are expected cleared half a second after the bomb, and the count and cooking
        // flag reset half a second after that.
        Host.Seconds(0.5f);
        Assert.All(Saved(), key => Assert.True(string.IsNullOrEmpty(key)));
        Host.Seconds(0.5f);
        Assert.Equal((0, false), (machine.totalItems, machine.isCooking));
        NoErrors();
    }

    [Theory]
    [InlineData("rec1", 1, "Keypad Hacker(Clone)", true, "ACH_Funkytown")]
    [InlineData("rec3", 2, "Chip Fryer Helmet(Clone)", true, null)]
    [InlineData("rec1", 0, "Burger Bomb(Clone)", false, null)]
    public void EachUnlockedRecipeMakesItsGadgetAndALockedOneNothing(string unlocked, int recipe, string gadget, bool made, string achievement)
    {
        // Set writes the named progress field, so each row picks the flag to turn on; the third
        // row sets rec1 but loads recipe 0, whose flag stays off.
        Set(progress, unlocked, 1);
        var machine = Fabricator();
        Load(machine, Recipes[recipe]);
        // Six seconds covers the 5.6 the first test takes from loading to gadget.
        Host.Seconds(6f);
        Assert.Equal(made, GameObject.Find(gadget) != null);
        Assert.Equal(achievement == null ? new string[0] : new[] { achievement }, SteamUserStats.achieved);
    }

    [Fact]
    public void TheMachineTakesOnlyLooseFoodAndObjectsOneAtATime()
    {
        var machine = Fabricator();
        var hand = new GameObject("Hand");
        var held = Item("Tomato(Clone)", "Sandwich Topping");
        held.transform.SetParent(hand.transform);
        // An item parented under Hand and a Customer-tagged object are both expected to be
        // ignored.
        Enter(machine.gameObject, held);
        Enter(machine.gameObject, Item("Customer", "Customer"));
        Assert.Empty(machine.currentItems);

        var restored = Item("Wires(Clone)", "Equippable");
        // A parent named Saved Item Container does not stop the item being taken, unlike the hand.
        restored.transform.SetParent(new GameObject("Saved Item Container").transform);
        Enter(machine.gameObject, restored);
        // The second item arrives with no wait and is expected to be refused while the first is
        // being taken.
        Enter(machine.gameObject, Item("Battery(Clone)", "Equippable"));
        Assert.Equal(new[] { restored }, machine.currentItems);
        // Only fab1 is written; the unfilled slots read back empty.
        Assert.Equal(new[] { "Wires", "", "" }, Saved());
    }

    [Fact]
    public void OnStartTheMachineBringsBackTheItemsTheSaveHolds()
    {
        FileBasedPrefs.SetString("fab1", "Tomato");
        FileBasedPrefs.SetString("fab2", "Cheese");
        FileBasedPrefs.SetString("fab3", "Lettuce");
        Fabricator();
        // All three restored items are expected at the same spot, objectSpawnPoint.
        foreach (string name in new[] { "Tomato(Clone)", "Cheese(Clone)", "Lettuce(Clone)" })
            Assert.Equal(new Vector3(0f, 3f, 0f), GameObject.Find(name).transform.position);
    }
}
