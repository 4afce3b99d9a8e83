/*
 * Builds the evil-farm scene around the runic panel and checks three outcomes. Entering the
 * displayed four-rune code in order ends the evil farm and removes a strike. A wrong rune clears
 * the entry, draws a new code and leaves the farm evil. The lever opens and closes the panel only
 * while canOpen is true. Each test calls EvilFarm first, which creates the objects under the names
 * later found, steps once, and then puts the farm into its evil state. Code reads the panel's code
 * from the Rune Code label, and Press finds a button by its rune character.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The runic control panel in the evil farm: the four-rune code ends the evil farm.
public class RunicPanelTests : BossTest
{
    public RunicPanelTests() : base("BurgerFarm") { }

    /// <summary>
    /// Twelve runes, one button per character; the wrong-rune test picks its bad rune from here and
    /// checks that the redrawn code uses only these characters.
    /// </summary>
    const string Runes = "zvbnmplgjfsa";

    burgerFarmManager farm;
    lightSwitchScript kitchen;
    dailyInfractionBoardScript board;
    runicControlPanelSystem panel;
    runicControlPanelLeverScript panelLever;
    Animator panelAnim;

    // The restaurant turned evil (its lights locked off, three strikes on the board) with the
    // runic panel, its lever and its twelve rune buttons; the scene lets the lever open the panel.
    void EvilFarm()
    {
        Player();
        new GameObject("Asset Containment Shutters").AddComponent<Animator>();
        With<AudioSource>("Scary Music Sound Source");
        kitchen = Build("Kitchen Lights", g =>
        {
            g.AddComponent<Animator>();
            g.AddComponent<AudioSource>().clip = Clip("Switch");
            g.AddComponent<lightSwitchScript>();
        }).GetComponent<lightSwitchScript>();
        farm = Build("Burger Farm Manager", g =>
        {
            var f = g.AddComponent<burgerFarmManager>();
            f.sandwichorderableItems = new List<string> { "Happys Deluxe", "Fantastic Fowl Sandwich", "Poppin Pork Sandwich" };
            foreach (string o in new[] { "shiftWall", "basementWater", "normalHappyMascot", "evilObjects", "evilFarmParticles", "evilFarmPP" })
                Set(f, o, new GameObject(o));
            Set(f, "alarm", g.AddComponent<AudioSource>());
            Set(f, "evilAmbience", g.AddComponent<AudioSource>());
            Set(f, "kitchenLights", kitchen);
        }).GetComponent<burgerFarmManager>();
        board = Build("Daily Board", g =>
        {
            var b = g.AddComponent<dailyInfractionBoardScript>();
            b.infractionIcons = Enumerable.Range(1, 3).Select(i => new GameObject("Strike " + i)).ToArray();
            // Three icons with strikeIndex 3: a solve is expected to bring it to 2 and hide the
            // third icon, index 2.
            b.strikeIndex = 3;
        }).GetComponent<dailyInfractionBoardScript>();
        panel = Build("Runic Panel", g =>
        {
            g.AddComponent<Animator>();
            g.AddComponent<AudioSource>();
            var p = g.AddComponent<runicControlPanelSystem>();
            Set(p, "code", Label("Rune Code"));
            Set(p, "enteredCode", Label("Entered Runes"));
            Set(p, "correctSound", Clip("Happy Buzz"));
            Set(p, "incorrectSound", Clip("Unhappy Buzz"));
            // With canOpen false the lever leaves the panel shut, as the lever test shows.
            p.canOpen = true;
        }).GetComponent<runicControlPanelSystem>();
        panelAnim = panel.GetComponent<Animator>();
        panelLever = With<runicControlPanelLeverScript>("Panel Lever");
        foreach (char rune in Runes)
            Build("Rune " + rune, g =>
            {
                g.AddComponent<Animator>();
                g.AddComponent<AudioSource>();
                g.AddComponent<runicButtonScript>().input = rune.ToString();
            });
        // The evil state is set after this first step, so it holds over whatever the components
        // did on their first frame.
        Host.Step();
        farm.isEvilFarm = true;
        farm.isOpen = false;
        kitchen.canBeUsed = false;
        Get<GameObject>(farm, "normalHappyMascot").SetActive(false);
    }

    static string Code => GameObject.Find("Rune Code").GetComponent<TMPro.TextMeshProUGUI>().text;

    static void Press(char rune) => GameObject.Find("Rune " + rune).GetComponent<runicButtonScript>().Interact();

    [Fact]
    public void TheRunesPressedInTheCodesOrderEndTheEvilFarmCloseThePanelAndTakeAStrikeOff()
    {
        EvilFarm();
        panelLever.Interact();
        Assert.True(panelAnim.GetBool("Open"));
        // Enters the shown code one rune at a time, in its order.
        foreach (char rune in Code) Press(rune);
        // The checks wait 0.6 s, so the farm's return may follow the last press with a delay.
        Host.Seconds(0.6f);
        Assert.False(farm.isEvilFarm);
        Assert.True(farm.isOpen);
        Assert.True(Get<GameObject>(farm, "normalHappyMascot").activeSelf);
        Assert.True(kitchen.lightsEnabled);
        Assert.Equal("", Note.shownTitle);
        Assert.False(panelAnim.GetBool("Open"));
        Assert.Equal(2, board.strikeIndex);
        Assert.False(board.infractionIcons[2].activeSelf);
        // The label still shows four runes after the solve.
        Assert.Equal(4, Code.Length);
        NoErrors();
    }

    [Fact]
    public void AWrongRuneDrawsANewCodeAndTheFarmStaysEvil()
    {
        // A fixed seed makes the first code and the redrawn one repeatable.
        Random.InitState(12);
        EvilFarm();
        string code = Code;
        Press(code[0]);
        Assert.Equal(code[0].ToString(), GameObject.Find("Entered Runes").GetComponent<TMPro.TextMeshProUGUI>().text);
        // First picks the earliest rune that differs from the expected second one, so the entry
        // breaks on the second press; if code[1] is 'z', 'v' is pressed.
        Press(Runes.First(r => r != code[1]));
        Assert.Equal("", GameObject.Find("Entered Runes").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.NotEqual(code, Code);
        Assert.True(Code.Length == 4 && Code.All(r => Runes.Contains(r)));
        // The failure sound is the last clip played on the panel's own source.
        Assert.Equal("Unhappy Buzz", panel.GetComponent<AudioSource>().played.Last().name);
        Host.Seconds(1f);
        Assert.True(farm.isEvilFarm);
        // Still 3, so a failure removes no strike.
        Assert.Equal(3, board.strikeIndex);
        NoErrors();
    }

    [Fact]
    public void ThePanelLeverOpensAndClosesThePanelOnlyWhenAllowed()
    {
        EvilFarm();
        panel.canOpen = false;
        panelLever.Interact();
        Assert.False(panelAnim.GetBool("Open"));

        panel.canOpen = true;
        panelLever.Interact();
        Assert.True(panelAnim.GetBool("Open"));
        panelLever.Interact();
        Assert.False(panelAnim.GetBool("Open"));
        NoErrors();
    }
}
