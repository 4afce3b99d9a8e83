// The employee manual (the Manual key, its pages and overlays, found pages) and the
// flashlight key.
using GameManagement;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// Tests a full player built by PlayerTest.Player by pressing bound keys through Host, stepping
/// frames and then asserting on the manual, the hands, the pause helper and the flashlight. Page
/// checks read which material sits in the manual renderer's third slot and which of the statsText
/// and notesText overlays is active. Each test ends with Clean, which fails if any exception was
/// recorded while it ran.
/// </summary>
public class ManualTests : PlayerTest
{
    /// <summary>
    /// Player gives the manual's renderer three material slots, and the test expects the current
    /// page's material to land in slot 2.
    /// </summary>
    string PageShown => Manual.GetComponent<MeshRenderer>().sharedMaterials[2].name;

    [Fact]
    public void TheManualKeyOpensTheManualWhosePagesTurn()
    {
        Player();
        // One step lets the scene's scripts start before any key is pressed.
        Host.Step();
        Key(KeybindingActions.Manual);
        Assert.Equal((true, true, true), (Hands.equipManual, Manual.usable, Helper.playerIsPaused));
        Assert.Equal(CursorLockMode.None, Cursor.lockState);

        Manual.GotoPage(4);
        Host.Step();
        GameObject stats = Get<GameObject>(Manual, "statsText"), notes = Get<GameObject>(Manual, "notesText");
        // Page 4 is expected to show the stats overlay, and page 5 the notes overlay instead.
        Assert.Equal((true, false), (stats.activeSelf, notes.activeSelf));
        Manual.TurnPageForward();
        Host.Step();
        Assert.Equal((5, false, true), (Manual.currentPage, stats.activeSelf, notes.activeSelf));
        Assert.StartsWith("Page5", PageShown);
        Manual.TurnPageForward();
        // Player loads six pages (0 to 5), so turning forward from page 5 leaves it at 5.
        Assert.Equal(5, Manual.currentPage);
        Manual.TurnPageBackwards();
        // After turning back to page 4, switching the language and refreshing should swap in the
        // Spanish page of the same index.
        Progress.language = "Spanish";
        Manual.LanguageRefreshPages();
        Assert.StartsWith("Pagina4", PageShown);

        // The wait matches the 0.3-second usageTimer that Player sets. The 0.2 seconds after the
        // close key let the close finish, which is expected to unpause the player and reset the
        // page to 0.
        Host.Seconds(0.3f);
        Key(KeybindingActions.Manual);
        Host.Seconds(0.2f);
        Assert.Equal((false, false, false, 0), (Hands.equipManual, Manual.usable, Helper.playerIsPaused, Manual.currentPage));
        Clean();
    }

    [Fact]
    public void AFoundPageIsAddedAfterTheLastOne()
    {
        Player();
        Host.Step();
        // Six pages plus the found one give pageCount 7, so turning forward from page 5 reaches
        // the new page 6.
        UtilityScript.AddPage(new Material(Shader.Find("Standard")) { name = "Found Page" });
        Manual.GotoPage(5);
        Manual.TurnPageForward();
        Assert.Equal((6, 7), (Manual.currentPage, Manual.pageCount));
        Assert.StartsWith("Found Page", PageShown);
        Clean();
    }

    [Fact]
    public void TheFlashlightKeyTogglesTheLightButNotWhileTheManualIsOpen()
    {
        Player();
        Host.Step();
        Light light = GameObject.Find("Player Flashlight").GetComponent<Light>();
        Key(KeybindingActions.flashlight);
        // The first press is expected to light the lamp, save 1 in Progress.flashlightOn and make
        // the HUD icon fully opaque.
        Assert.Equal((true, 1, 1f), (light.enabled, Progress.flashlightOn, Hud.flashlightIcon.color.a));
        Key(KeybindingActions.flashlight);
        Assert.Equal((false, 0), (light.enabled, Progress.flashlightOn));

        // This press turns the light back on. Opening the manual right after is expected to switch
        // it off, and a press while the manual is open leaves it off.
        Key(KeybindingActions.flashlight);
        Key(KeybindingActions.Manual);
        Assert.Equal((false, 0), (light.enabled, Progress.flashlightOn));
        Key(KeybindingActions.flashlight);
        Assert.False(light.enabled);
        Clean();
    }

    [Fact]
    public void TheFlashlightIsOnAtTheStartWhenItWasLeftOn()
    {
        Player();
        // The value is set before the first step so it is already saved when the scene's scripts
        // start.
        Progress.flashlightOn = 1;
        Host.Step();
        Assert.True(GameObject.Find("Player Flashlight").GetComponent<Light>().enabled);
        Assert.True(Hands.flashlightOn);
        Clean();
    }
}
