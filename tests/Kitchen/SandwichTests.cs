/*
 * Drives the sandwich boards through whole scenes: each test builds a board, drops ingredient
 * objects on it one touch at a time, then reads the board's fields, the named sandwich it leaves,
 * the sounds played and the popups shown. Board and OlderBoard fill in the fields the boards read.
 * Drop paces touches 0.2 seconds apart, and Stack lays a whole sandwich from bottom bun to top
 * bun. Each test takes one Host.Step after building and before the first touch.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.StandIn;
using Xunit;
using Meat = cook_BurgerScript.MeatType;

// Sandwiches stacked on the assembly board, the restart lever, the tutorial board and the
// two older boards.
public class SandwichTests : KitchenTest
{
    /// <summary>
    /// The five toppings in the order a full sandwich takes them. Missing-topping names follow the
    /// same order: ham with only Cheese and Onion ends in No Lettuce No Pickle No Tomato.
    /// </summary>
    static readonly string[] Toppings = { "Lettuce", "Pickle", "Cheese", "Tomato", "Onion" };

    static finalAssemblySystem Board(bool tutorial = false) => Build("Final Assembly Board", go =>
    {
        go.tag = "Assembly";
        go.AddComponent<BoxCollider>();
        var board = go.AddComponent<finalAssemblySystem>();
        board.tutorialBoard = tutorial;
        board.ingredients = new();
        board.sandwichItems = new();
        // Three events, because the tutorial test listens on indexes 0 to 2.
        board.onIngredientPlace = new[] { new UnityEvent(), new UnityEvent(), new UnityEvent() };
        // Ten stack positions rise 0.02 apart from height 1, so slot 0 is at 1.00 and slot 9 at
        // 1.18. The full-stack tests expect stackIndex to stop at 9.
        Set(board, "stackPositions", Enumerable.Range(0, 10).Select(i => Spot("Stack " + i, new Vector3(0f, 1f + i * 0.02f, 0f))).ToArray());
        Set(board, "sandwichSounds", Enumerable.Range(0, 6).Select(i => Clip("Sandwich " + i)).ToArray());
    }).GetComponent<finalAssemblySystem>();

    /// <summary>
    /// Toppings carry the (Clone) suffix of spawned objects, but the board records their names
    /// without it.
    /// </summary>
    static GameObject Topping(string name) => Item(name + "(Clone)", "Sandwich Topping");

    /// <summary>
    /// Cooking level 35 is the level every accepted patty uses here. A patty at 0 is refused as raw
    /// and one at 50 as burnt.
    /// </summary>
    static cook_BurgerScript Cooked(Meat meat, float level = 35f, string name = "BurgerPatty(Clone)")
    {
        var patty = Patty(meat, name);
        patty.cookingLevel = level;
        return patty;
    }

    /// <summary>
    /// Waits 0.2 seconds after each touch, because an item touched straight after another is turned
    /// away with the Slow down popup.
    /// </summary>
    static void Drop(Component board, GameObject item)
    {
        Touch(item, board.gameObject);
        Host.Seconds(0.2f);
    }

    /// <summary>
    /// Lays bottom bun, toppings, meat and top bun in the order the board expects. It then waits
    /// 0.6 seconds for the finished sandwich to appear.
    /// </summary>
    static void Stack(Component board, IEnumerable<string> toppings, cook_BurgerScript meat)
    {
        Drop(board, Topping("BottomBun"));
        foreach (string topping in toppings) Drop(board, Topping(topping));
        Drop(board, meat.gameObject);
        Drop(board, Topping("TopBun"));
        Host.Seconds(0.6f);
    }

    [Fact]
    public void BunToppingsCookedBeefAndTopBunMakeAHappysDeluxe()
    {
        var board = Board();
        var beef = Cooked(Meat.beef);
        Host.Step();
        Stack(board, Toppings, beef);

        var sandwich = GameObject.Find("Happys Deluxe");
        // Eight children: bottom bun, five toppings, the patty and the top bun. The patty object
        // itself becomes part of the sandwich.
        Assert.Equal(("Finished Food Item", 8), (sandwich.tag, sandwich.transform.childCount));
        Assert.Equal(sandwich.transform, beef.transform.parent);
        Assert.Equal("Sandwich 0", AudioSource.playedAtPoint.Last().clip.name);
        // One sandwich is counted, and the board is empty again for the next one.
        Assert.Equal(1, progress.sandwichesMade);
        Assert.Equal((false, 0), (board.hasBottomBun, board.stackIndex));
        NoErrors();
    }

    /// <summary>
    /// The naming rules: chicken gives Fantastic Fowl, ham gives Poppin Pork, and each missing
    /// topping adds No plus its name. Evil meat with all toppings gives Evil Deluxe. A Charlie boss
    /// board turns even chicken into Evil Deluxe, and a Petey boss board turns ham into Evil Pork.
    /// </summary>
    [Theory]
    [InlineData(Meat.chicken, "", false, false, "Fantastic Fowl Sandwich No Lettuce No Pickle No Cheese No Tomato No Onion")]
    [InlineData(Meat.ham, "Cheese,Onion", false, false, "Poppin Pork Sandwich No Lettuce No Pickle No Tomato")]
    [InlineData(Meat.evil, "Lettuce,Pickle,Cheese,Tomato,Onion", false, false, "Evil Deluxe")]
    [InlineData(Meat.chicken, "Lettuce,Pickle,Cheese,Tomato,Onion", true, false, "Evil Deluxe")]
    [InlineData(Meat.ham, "Lettuce,Pickle,Cheese,Tomato,Onion", false, true, "Evil Pork")]
    public void TheMeatAndTheBossBoardNameTheSandwichAndEachMissingToppingIsNamed(Meat meat, string toppings, bool charlie, bool petey, string name)
    {
        var board = Board();
        board.charlieBossBoard = charlie;
        board.peteyBossBoard = petey;
        var patty = Cooked(meat);
        Host.Step();
        // RemoveEmptyEntries turns the empty string into no toppings; without it, Split would hand
        // Stack one empty name.
        Stack(board, toppings.Split(',', System.StringSplitOptions.RemoveEmptyEntries), patty);
        Assert.Equal("Finished Food Item", GameObject.Find(name).tag);
    }

    [Fact]
    public void TheBoardTurnsAwayToppingsOutOfOrder()
    {
        var board = Board();
        Host.Step();
        var lettuce = Topping("Lettuce");
        var hotdogBun = Item("Hotdog Bun(Clone)", "Equippable");
        // Before a bottom bun, any topping is refused, checked in English and Turkish. The
        // Equippable hotdog bun gets its own refusal.
        Says("English", "Sandwich Assembly", "You need to start with a bottom bun!", () => Touch(lettuce, board.gameObject));
        Says("Turkish", "Sandviç Birleşimi", "Bir alt ekmek ile başlaman gerek!", () => Touch(lettuce, board.gameObject));
        Says("English", "Happy-Dogs", "This assembly mat is for sandwiches only", () => Touch(hotdogBun, board.gameObject));
        Drop(board, Topping("BottomBun"));
        var top = Topping("TopBun");
        // Once a bottom bun is down, a second one is refused, and the top bun is refused until
        // cooked protein is on.
        Says("English", "Sandwich Assembly", "You already have a bottom bun!", () => Touch(Topping("BottomBun"), board.gameObject));
        Says("English", "Sandwich Assembly", "You need a cooked piece of protein!", () => Touch(top, board.gameObject));
        // No wait here, so the pickle touched next is refused as too fast.
        Touch(lettuce, board.gameObject);
        Says("English", "Efficiency is Key", "One thing at a time! Slow down!", () => Touch(Topping("Pickle"), board.gameObject));
        // Refused pieces are not recorded.
        Assert.Equal(new[] { "BottomBun", "Lettuce" }, board.ingredients);
    }

    [Fact]
    public void OnlyOneCookedPieceOfMeatGoesOnTheSandwich()
    {
        var board = Board();
        var (raw, burnt, spoiled, cooked, second) = (Cooked(Meat.beef, 0f), Cooked(Meat.beef, 50f), Cooked(Meat.beef, 0f), Cooked(Meat.chicken), Cooked(Meat.beef));
        Host.Step();
        // Only spoiled has its rotting timer cleared. Raw and spoiled both sit at level 0, yet
        // spoiled draws the spoiled message, so a spent timer wins over rawness.
        spoiled.rottingTimer = 0f;
        Drop(board, Topping("BottomBun"));
        Says("English", "It's Bloody Raw!", "Nobody likes raw meat!", () => Touch(raw.gameObject, board.gameObject));
        Says("Russian", "Сырое с кровью!", "Никто не любит сырое мясо!", () => Touch(raw.gameObject, board.gameObject));
        Says("English", "Burnt Food", "It's burnt to a crisp! Ew!", () => Touch(burnt.gameObject, board.gameObject));
        Says("English", "Spoiled Meat", "The meat is spoiled! Yuck!", () => Touch(spoiled.gameObject, board.gameObject));
        Drop(board, cooked.gameObject);
        Says("English", "Sandwich Assembly", "You already have a piece of meat on the sandwich!", () => Touch(second.gameObject, board.gameObject));
        // The chicken is named BurgerPatty; isChicken follows its meat type, not its name.
        Assert.Equal(new[] { "BottomBun", "BurgerPatty" }, board.ingredients);
        Assert.True(board.isChicken);
    }

    [Fact]
    public void ASandwichTooTallForTheStackBlowsUp()
    {
        var board = Board();
        Host.Step();
        var bun = Topping("BottomBun");
        Drop(board, bun);
        // Bottom bun plus eight lettuce is nine pieces, so the next topping is one too many.
        for (int i = 0; i < 8; i++) Drop(board, Topping("Lettuce"));
        var extra = Topping("Pickle");
        Says("English", "Sandwich Assembly", "Your sandwich is too big!", () => Touch(extra, board.gameObject));
        // After 1.2 seconds the stacked pieces are gone, the refused pickle is untouched and the
        // board is reset to empty.
        Host.Seconds(1.2f);
        Assert.True(bun == null);
        Assert.True(extra != null);
        Assert.Equal((false, 0, 0), (board.hasBottomBun, board.stackIndex, board.ingredients.Count));
    }

    [Theory]
    [InlineData(7)]
    [InlineData(8)]
    public void AFullStackTakesNoMoreMeatOrTopBun(int lettuce)
    {
        var board = Board();
        var beef = Cooked(Meat.beef);
        Host.Step();
        Drop(board, Topping("BottomBun"));
        for (int i = 0; i < lettuce; i++) Drop(board, Topping("Lettuce"));
        Drop(board, beef.gameObject);
        Drop(board, Topping("TopBun"));
        Host.Seconds(1f);
        Assert.Equal(9, board.stackIndex);
        Assert.DoesNotContain("TopBun", board.ingredients);
        NoErrors();
    }

    [Fact]
    public void TheRestartLeverBlowsUpTheSandwichInProgressAndRestsBetweenPulls()
    {
        var board = Board();
        var lever = Build("Restart Lever", go =>
        {
            go.AddComponent<Animator>();
            go.AddComponent<AudioSource>();
            Set(go.AddComponent<destroyAssemblyScript>(), "assembly", board);
        }).GetComponent<destroyAssemblyScript>();
        Host.Step();
        // With nothing stacked, a pull only explains the lever. An immediate second pull shows
        // nothing, and after 2.6 seconds the lever answers again.
        Says("English", "Restart Lever", "This lever is for restarting sandwich orders", lever.Interact);
        lever.Interact();
        Assert.False(popup.isOn);
        Host.Seconds(2.6f);
        Says("Italian", "Leva di riavvio", "Questa leva serve per riavviare gli ordini dei sandwich", lever.Interact);
        Host.Seconds(2.6f);

        var bun = Topping("BottomBun");
        var cheese = Topping("Cheese");
        Drop(board, bun);
        Drop(board, cheese);
        // Pulling with bun and cheese stacked destroys both within 1.2 seconds, and the board then
        // accepts a fresh bottom bun.
        lever.Interact();
        Host.Seconds(1.2f);
        Assert.True(bun == null && cheese == null);
        Drop(board, Topping("BottomBun"));
        Assert.Equal(new[] { "BottomBun" }, board.ingredients);
    }

    [Fact]
    public void TheTutorialBoardReportsEachStepAndTheSandwichAdvancesTheTutorial()
    {
        var steps = new[] { Spot("Make A Sandwich", default), Off("Serve It") };
        Build("Tutorial Manager", go => Set(go.AddComponent<tutorialManager>(), "tutorialSteps", steps));
        var board = Board(tutorial: true);
        var fired = new List<int>();
        for (int i = 0; i < 3; i++)
        {
            // A copy per pass, so each listener adds its own index rather than the loop variable's
            // final value 3.
            int step = i;
            board.onIngredientPlace[i].AddListener(() => fired.Add(step));
        }
        var first = Cooked(Meat.beef);
        Host.Step();

        Drop(board, Topping("BottomBun"));
        // Event 0 fires for the bottom bun, 1 for each topping (hence Distinct) and 2 for the
        // meat.
        Assert.Equal(new[] { 0 }, fired);
        foreach (string topping in Toppings) Drop(board, Topping(topping));
        Host.Seconds(0.6f);
        Assert.Equal(new[] { 0, 1 }, fired.Distinct());
        Drop(board, first.gameObject);
        Assert.Equal(2, fired.Last());
        Drop(board, Topping("TopBun"));
        Host.Seconds(0.6f);
        // The finished sandwich sets hasCooked, turns step 0 off and step 1 on.
        Assert.Equal((true, false, true), (tutorialManager.instance.hasCooked, steps[0].activeSelf, steps[1].activeSelf));
    }

    /// <summary>
    /// Both older board scripts read the same three fields, so one generic builder serves them.
    /// </summary>
    static T OlderBoard<T>() where T : MonoBehaviour => Build("Assembly Board", go =>
    {
        go.AddComponent<BoxCollider>();
        var board = go.AddComponent<T>();
        Set(board, "currentOrder", new List<GameObject>());
        Set(board, "assemblyPoint", Spot("Assembly Point", new Vector3(0f, 1f, 0f)));
        Set(board, "sounds", Enumerable.Range(0, 5).Select(i => Clip("Board " + i)).ToArray());
    }).GetComponent<T>();

    [Fact]
    public void TheOldAssemblyBoardStacksAFullBurgerIntoAHappysDeluxe()
    {
        var board = OlderBoard<assemblyBoardScript>();
        var beef = Cooked(Meat.beef);
        Host.Step();
        Stack(board, Toppings, beef);
        Host.Seconds(0.2f);

        var sandwich = GameObject.Find("Happys Deluxe");
        Assert.Equal(("Finished Food Item", 8), (sandwich.tag, sandwich.transform.childCount));
        // The old board gives the sandwich a Rigidbody and clears currentOrder within two seconds.
        Assert.NotNull(sandwich.GetComponent<Rigidbody>());
        Host.Seconds(2f);
        Assert.Empty(board.currentOrder);
        NoErrors();
    }

    [Fact]
    public void TheNewerAssemblyBoardNamesWhatItStacksAndWantsABottomBunAndCookedMeat()
    {
        var board = OlderBoard<newAssemblyBoardScript>();
        // The chicken here is named ChickenPatty, and the sandwich it makes is Fantastic Fowl
        // Sandwich.
        var (raw, chicken, beef) = (Cooked(Meat.beef, 0f), Cooked(Meat.chicken, 35f, "ChickenPatty(Clone)"), Cooked(Meat.beef));
        Host.Step();
        Says("English", "Assembly", "Start with a bottom bun first", () => Touch(Topping("Lettuce"), board.gameObject));
        Drop(board, Topping("BottomBun"));
        Says("English", "Cooking", "People generally DON'T like raw meat", () => Touch(raw.gameObject, board.gameObject));
        foreach (string topping in Toppings) Drop(board, Topping(topping));
        Drop(board, chicken.gameObject);
        Drop(board, Topping("TopBun"));
        Host.Seconds(0.4f);
        Assert.Equal("Finished Food Item", GameObject.Find("Fantastic Fowl Sandwich").tag);
        Assert.True(chicken.assembled);

        Host.Seconds(2f);
        // After a two-second pause, beef with no toppings makes a Weird Sandwich on this board.
        Stack(board, new string[0], beef);
        Assert.NotNull(GameObject.Find("Weird Sandwich"));
        NoErrors();
    }
}
