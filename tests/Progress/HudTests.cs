/*
 * Tests how the HUD keeps health, energy, money and the objective in step with progressManager,
 * and covers the game over paths. HudScene builds the managers and player, loads the saved data
 * and steps once, storing progress and hud in fields that the tests share. Icon rows are compared
 * through Lit and FirstLit, and a game over is detected by finding Game Over Canvas(Clone).
 */
using System.Linq;
using KinematicCharacterController;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

// The HUD keeps health, energy and money, and at no health the game is over.
public class HudTests : ProgressTest
{
    progressManager progress;
    playerHudScript hud;

    /// <summary>
    /// LoadData runs after the player exists, and SceneContents gives a player to scenes loaded
    /// later.
    /// </summary>
    void HudScene()
    {
        progress = Managers();
        Player();
        hud = playerHudScript.instance;
        progress.LoadData();
        Host.SceneContents = s => Player();
        Host.Step();
    }

    /// <summary>
    /// An icon counts as lit only when its alpha is exactly 1.
    /// </summary>
    static bool[] Lit(UnityEngine.UI.Image[] icons) => icons.Select(i => i.color.a == 1f).ToArray();

    /// <summary>
    /// Returns seven entries with the first n true, so FirstLit(4) is four true followed by three
    /// false.
    /// </summary>
    static bool[] FirstLit(int n) => Enumerable.Range(0, 7).Select(i => i < n).ToArray();

    // The swimming effects on the player's head that the game over canvas calls.
    static void Head()
    {
        Build("Head", go =>
        {
            var swim = go.AddComponent<swimmingScript>();
            swim.enabled = false;
            Set(swim, "submerganceSource", go.AddComponent<AudioSource>());
            Set(swim, "emergeSounds", new[] { Clip() });
            var effects = go.AddComponent<swimmingEffectsScript>();
            Set(effects, "swimmingEffect", new GameObject("Underwater"));
            Set(effects, "mixer", Resources.Load<AudioMixer>("Mixer"));
            Set(effects, "swimScript", swim);
        });
    }

    [Fact]
    public void AtNoHealthTheGameIsOverAndAnyKeyRetries()
    {
        HudScene();
        Head();
        Host.Step();
        (progress.health, progress.energy) = (1, 2);
        // Health 1 and energy 2 are saved so that the retry below can show both refilled to 7.
        progress.SaveData();

        hud.RemoveHealth(1, "normal");
        Host.Step(2);

        Assert.NotNull(GameObject.Find("Game Over Canvas(Clone)"));
        Assert.Equal(1, FileBasedPrefs.GetInt("deathcount"));
        Assert.Null(GameObject.Find("Main Character"));
        // The first Space press does not retry: the canvas is still there 3.5 seconds later, and
        // only the second press loads City with full health and energy.
        Host.Press(KeyCode.Space);
        Host.Seconds(3.5f);
        Assert.NotNull(GameObject.Find("Game Over Canvas(Clone)"));
        Host.Press(KeyCode.Space);
        Assert.Null(GameObject.Find("Game Over Canvas(Clone)"));
        Assert.Equal(("City", 7, 7), (SceneManager.GetActiveScene().name, progress.health, progress.energy));
        Assert.NotNull(GameObject.Find("Main Character"));
    }

    [Theory]
    [InlineData(8, false)]
    [InlineData(9, true)]
    public void TheTenthDeathEarnsItsAchievement(int deaths, bool achieved)
    {
        FileBasedPrefs.SetInt("deathcount", deaths);
        HudScene();

        progress.health = 0;
        // Two steps at zero health still yield a single canvas and one added death.
        Host.Step();
        Host.Step();

        Assert.Equal(deaths + 1, FileBasedPrefs.GetInt("deathcount"));
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Game Over Canvas(Clone)");
        // The achievement comes with the tenth death: 9 saved deaths reach it and 8 do not.
        Assert.Equal(achieved, SteamUserStats.achieved.Contains("ACH_DejaVue"));
    }

    [Fact]
    public void HealthStaysBetweenNoneAndSevenWithItsIcons()
    {
        HudScene();
        Host.Seconds(1.5f);
        Assert.Equal(FirstLit(7), Lit(hud.healthIcons));

        // At seven health AddHealth stays at 7, so removing 3 leaves 4.
        hud.AddHealth();
        hud.RemoveHealth(3, "burn");
        Assert.Equal(4, progress.health);
        Assert.Equal(FirstLit(4), Lit(hud.healthIcons));
        Assert.True(GameObject.Find("Glitch Effect Profile") != null);
        Assert.NotNull(GameObject.Find("Damage Canvas(Clone)"));
        // Removing 9 from 4 stops at 0 instead of going negative.
        hud.RemoveHealth(9, "fall");
        Assert.Equal(0, progress.health);
        Assert.Equal(FirstLit(0), Lit(hud.healthIcons));
        hud.AddHealth();
        Assert.Equal(1, progress.health);
        Assert.Equal(FirstLit(1), Lit(hud.healthIcons));
    }

    [Theory]
    [InlineData(true, 0)]
    [InlineData(false, 1)]
    public void NoDamageIsTakenWhileInvincibleOrInGodMode(bool invincible, int godmode)
    {
        HudScene();
        (hud.invincible, hud.invTimer, progress.godmode) = (invincible, 1f, godmode);

        // The first hit is ignored in both cases. Once the one-second timer runs out, an
        // invincible player takes the second hit, going from 7 to 5, and the timer resets to 10,
        // while god mode still blocks the hit.
        hud.RemoveHealth(2, "shock");
        Assert.Equal(7, progress.health);
        Host.Seconds(1.1f);
        hud.RemoveHealth(2, "shock");

        Assert.Equal(invincible ? 5 : 7, progress.health);
        Assert.Equal((false, invincible ? 10f : 1f), (hud.invincible, hud.invTimer));
    }

    [Fact]
    public void EnergyStaysBetweenNoneAndSevenAndLowEnergyWarns()
    {
        FileBasedPrefs.SetInt("Energy", 5);
        HudScene();
        Host.Seconds(1.5f);
        Assert.Equal(FirstLit(5), Lit(hud.energyIcons));
        // healthAnim is private, and its Low flag is the low-energy warning.
        Animator warning = Get<Animator>(hud, "healthAnim");

        hud.TakeEnergyDamage(3);
        Assert.Equal(2, progress.energy);
        Assert.Equal(FirstLit(2), Lit(hud.energyIcons));
        Assert.True(warning.GetBool("Low"));
        // Taking 4 from 2 stops at 0, and nine AddEnergy calls stop at 7, which turns the warning
        // off.
        hud.TakeEnergyDamage(4);
        Assert.Equal(0, progress.energy);
        for (int i = 0; i < 9; i++) hud.AddEnergy();

        Assert.Equal(7, progress.energy);
        Assert.Equal(FirstLit(7), Lit(hud.energyIcons));
        Assert.False(warning.GetBool("Low"));
    }

    [Theory]
    [InlineData(1, 6)]
    [InlineData(0, 7)]
    public void WalkingDrainsEnergyAfterTheFirstDay(int day, int energy)
    {
        HudScene();
        (progress.currentDay, hud.energy) = (day, 0.05f);
        // A fractional energy of 0.05 plus ground contact at speed 6 sets up the drain. Whole
        // energy stays at 7 for four steps and drops on the fifth, but only on day 1, not day 0.
        var motor = KinematicCharacterMotor.instance;
        (motor.BaseVelocity, motor.GroundingStatus.FoundAnyGround) = (new Vector3(6, 0, 0), true);

        Host.Step(4);
        Assert.Equal(7, progress.energy);
        Host.Step();

        Assert.Equal(energy, progress.energy);
    }

    [Fact]
    public void MoneyIsShownInDollarsAndNeverGoesNegative()
    {
        FileBasedPrefs.SetInt("Currency", 40);
        HudScene();
        TextMeshProUGUI money = GameObject.Find("Money Text").GetComponent<TextMeshProUGUI>();
        Assert.Equal("$40.00", money.text);

        hud.AddMoney(15);
        Assert.Equal("$55.00", money.text);
        // Removing 70 from 55 shows $0.00, while totalSpent still records the full 70.
        hud.RemoveMoney(70);

        Assert.Equal("$0.00", money.text);
        Assert.Equal((0, 15, 70), (progress.currency, progress.totalIncome, progress.totalSpent));
        // firedTriggers lists the animator triggers in order, one per money change.
        Assert.Equal(new[] { "Add", "Remove" }, money.GetComponent<Animator>().firedTriggers);
    }

    [Fact]
    public void TheObjectiveIsShownFlashedAndKept()
    {
        HudScene();

        hud.SetObjective("FIND THE KEY");

        Assert.Equal(("FIND THE KEY", "FIND THE KEY"), (Objective, progress.objectivetext));
        Assert.Contains("Flash", GameObject.Find("Objective Panel").GetComponent<Animator>().firedTriggers);
    }

    [Theory]
    [InlineData("City", 0, 1, 3)]
    [InlineData("Dream Scene", 2, 7, 7)]
    public void StartShowsTheSavedHealthAndEnergy(string scene, int health, int shownHealth, int shownEnergy)
    {
        FileBasedPrefs.SetInt("Health", health);
        FileBasedPrefs.SetInt("Energy", 3);
        Managers();
        Host.SceneContents = s => Player();
        // In City a saved health of 0 starts as 1 and energy 3 is kept, while the Dream Scene
        // starts with both at 7.
        SceneManager.LoadScene(scene);
        Host.Step();

        Host.Seconds(1.5f);

        Assert.Equal((shownHealth, shownEnergy), (progressManager.instance.health, progressManager.instance.energy));
        Assert.Equal(FirstLit(shownHealth), Lit(playerHudScript.instance.healthIcons));
        Assert.Equal(FirstLit(shownEnergy), Lit(playerHudScript.instance.energyIcons));
    }

    [Fact]
    public void AVentThatHappyGuardsIsAGameOver()
    {
        HudScene();
        var vent = new GameObject("Happy Vent").AddComponent<happyVentGameOver>();

        // An object named Rat does not end the game, while the default Enter does.
        Enter(vent, new GameObject("Rat").AddComponent<BoxCollider>());
        Assert.Null(GameObject.Find("Game Over Canvas(Clone)"));
        Enter(vent);

        Assert.NotNull(GameObject.Find("Game Over Canvas(Clone)"));
    }

    [Theory]
    [InlineData(true, "Demonic Happy", true)]
    [InlineData(false, "Demonic Happy", false)]
    [InlineData(true, "Main Character", false)]
    public void HappyCapturingThePlayerEndsTheGame(bool kidnapping, string entering, bool caught)
    {
        HudScene();
        GameObject canvas = new GameObject("Capture Canvas"), player = GameObject.Find("Player");
        canvas.SetActive(false);
        var capture = Build("Capture Zone", go =>
        {
            var ai = go.AddComponent<antagonistAI>();
            (ai.enabled, ai.kidnap) = (false, kidnapping);
            var script = go.AddComponent<happyCaptureScript>();
            Set(script, "gameOverCanvas", canvas);
            Set(script, "player", player);
            Set(script, "ai", ai);
        }).GetComponent<happyCaptureScript>();

        // Only a kidnapping AI entered by an object named Demonic Happy shows the capture canvas
        // and hides the player. The Return press right after leaves the canvas, and the press 4.5
        // seconds later destroys it.
        Enter(capture, new GameObject(entering).AddComponent<BoxCollider>());
        Host.Press(KeyCode.Return);

        Assert.Equal((caught, !caught), (canvas.activeSelf, player.activeSelf));
        Host.Seconds(4.5f);
        Host.Press(KeyCode.Return);
        Assert.Equal(caught, canvas == null);
    }
}
