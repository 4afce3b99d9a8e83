/*
 * Checks MainMenuScript. Open marks the player as returning unless told otherwise, builds the
 * managers and event system, wires the menu's sounds, login label, buttons, confirmation dialog
 * and endless panel by field name, then steps once. Tests move the clock through the typed login
 * or call button methods directly. They assert on active objects, the EventSystem selection,
 * prefs, files under SaveFolder and the scene active after the loading screen.
 */
using System.IO;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

// The main menu, its typed login intro and its buttons.
public class MainMenuTests : MenuTest
{
    public MainMenuTests() : base("Main Menu") { }

    MainMenuScript menu;
    progressManager progress;
    TextMeshProUGUI login;
    GameObject buttons, continueButton, newGameButton, confirmation, endlessPanel, endlessImage;
    AudioSource errorNoise;

    // A returning player unless the test says otherwise: the first-run wipes are behind them.
    void Open(bool firstRun = false)
    {
        if (!firstRun)
        {
            PlayerPrefs.SetInt("FirstPlay", 1);
            FileBasedPrefs.SetInt("firstrebind", 1);
        }
        progress = Managers();
        Events();
        Build("Menu", go =>
        {
            menu = go.AddComponent<MainMenuScript>();
            foreach (string source in new[] { "tick", "typeSource", "login", "menuSong" })
                Set(menu, source, Child(go, source).AddComponent<AudioSource>());
            errorNoise = Child(go, "Error").AddComponent<AudioSource>();
            errorNoise.playOnAwake = false;
            errorNoise.clip = Clip("error");
            Set(menu, "errorNoise", errorNoise);
            Set(menu, "typeSounds", new[] { Clip("key") });
            Set(menu, "cameraBG", Child(go, "Camera BG").AddComponent<Image>());
            Set(menu, "cameraBG2", Child(go, "Camera BG 2"));
            Set(menu, "loginText", login = Label(go, "Login Text"));
            // Starts inactive, so its becoming active marks the moment the menu appears; the
            // continue and new-game buttons and the endless lock sit inside it.
            buttons = Child(go, "Buttons", false);
            Set(menu, "mainMenuSelections", new[] { buttons });
            Set(menu, "continueButton", continueButton = Child(buttons, "Continue"));
            menu.newgameButton = newGameButton = Child(buttons, "New Game");
            Set(menu, "newGameConfirmation", confirmation = Child(go, "Confirmation", false));
            Set(menu, "newGameCancelButton", Child(confirmation, "Cancel"));
            Set(menu, "endlessModePanel", endlessPanel = Child(go, "Endless Panel", false));
            Set(menu, "endlessModeFirstSel", Child(endlessPanel, "Burger Barn"));
            Set(menu, "endlessModeImage", endlessImage = Child(buttons, "Endless Lock"));
        });
        Host.Step();
    }

    static GameObject Selected => EventSystem.current.currentSelectedGameObject;

    /// <summary>
    /// On a first run the menu deletes CurrentDay, sets Woke and EndlessMode to 0, resets slot 0
    /// from J back to Space and records FirstPlay. By 3.5 s the login is typed up to the username.
    /// Return skips the rest, clears the text and shows the buttons with continue hidden, the
    /// endless lock shown and New Game selected.
    /// </summary>
    [Fact]
    public void TheFirstRunWipesSetsTheKeysTypesTheLoginAndAKeyShowsTheMenu()
    {
        FileBasedPrefs.SetInt("CurrentDay", 3);
        FileBasedPrefs.SetInt("Woke", 1);
        Keybindings keys = Resources.Load<Keybindings>("Keybindings");
        keys.keybindingChecks[0].keyCode = KeyCode.J;
        Open(firstRun: true);

        Assert.Equal(KeyCode.Space, keys.keybindingChecks[0].keyCode);
        Assert.Equal(-1, FileBasedPrefs.GetInt("CurrentDay", -1));
        Assert.Equal((0, 0), (FileBasedPrefs.GetInt("Woke", -1), FileBasedPrefs.GetInt("EndlessMode", -1)));
        Assert.Equal(1, PlayerPrefs.GetInt("FirstPlay"));
        Host.Seconds(3.5f);
        Assert.StartsWith("Obscura | Lucidas Terminal 34 \n \nUsername: E", login.text);
        Assert.False(buttons.activeSelf);

        Host.Press(KeyCode.Return);
        Assert.True(buttons.activeSelf);
        Assert.Equal("", login.text);
        Assert.False(continueButton.activeSelf);
        Assert.True(endlessImage.activeSelf);
        Assert.Same(newGameButton, Selected);
    }

    /// <summary>
    /// With the city intro seen and the game beaten, the typed intro shows its brain-link line by
    /// 12 s and the buttons by 22 s. Continue is shown and selected, and the endless lock is
    /// hidden.
    /// </summary>
    [Fact]
    public void AfterTheWholeIntroContinueShowsForASavedGameAndBeatingTheGameUnlocksEndless()
    {
        FileBasedPrefs.SetInt("newelysiancityintro", 1);
        PlayerPrefs.SetInt("BeatGame", 1);
        Open();
        Host.Seconds(12f);
        Assert.Contains("Waiting for brain link", login.text);

        Host.Seconds(10f);
        Assert.True(buttons.activeSelf);
        Assert.True(continueButton.activeSelf);
        Assert.False(endlessImage.activeSelf);
        Assert.Same(continueButton, Selected);
    }

    /// <summary>
    /// Rows give the scene to continue in, the scene that loads and the lastScene saved afterwards:
    /// 50s_Diner stores Sewers, Apartment stores Dream and EndingLaboratory stays. The button group
    /// is destroyed after one step, and the scene switches between 4.9 and 5.1 s.
    /// </summary>
    [Theory]
    [InlineData("50s_Diner", "50s_Diner", "Sewers")]
    [InlineData("Apartment", "Apartment", "Dream")]
    [InlineData("EndingLaboratory", "EndingLaboratory", "EndingLaboratory")]
    public void ContinueLoadsTheSavedSceneAfterTheLoadingScreen(string lastScene, string loads, string savedLastScene)
    {
        FileBasedPrefs.SetString("lastScene", lastScene);
        Open();
        // Also set on the live progressManager, so both sources hold the same scene.
        progress.lastScene = lastScene;
        menu.CONTINUE();
        Host.Step();

        Assert.True(buttons == null);
        Assert.NotNull(GameObject.Find("Loading Screen(Clone)"));
        Host.Seconds(4.9f);
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
        Host.Seconds(0.2f);
        Assert.Equal(loads, SceneManager.GetActiveScene().name);
        Assert.Equal(savedLastScene, FileBasedPrefs.GetString("lastScene"));
    }

    /// <summary>
    /// On day 2, New Game opens the confirmation with Cancel selected and no loading screen. On day
    /// 0 it goes straight to loading.
    /// </summary>
    [Fact]
    public void NewGameAsksFirstOnlyOnceThereIsProgress()
    {
        Open();
        progress.currentDay = 2;
        menu.NEWGAMECONFIRMATION();
        Assert.True(confirmation.activeSelf);
        Assert.Equal("Cancel", Selected.name);
        Assert.Null(GameObject.Find("Loading Screen(Clone)"));

        progress.currentDay = 0;
        menu.NEWGAMECONFIRMATION();
        Assert.NotNull(GameObject.Find("Loading Screen(Clone)"));
    }

    /// <summary>
    /// Worked example: Subtitles, language French and o_sfx -12 survive, while CurrentDay 5 and
    /// Currency 300 are deleted. Both the save file and the backup file are removed, and slot 12
    /// goes from G back to E. After 5.1 s the Apartment scene holds a single new progressManager
    /// with French, day 0 and currency 0, and saveData.txt names Dream.
    /// </summary>
    [Fact]
    public void NewGameKeepsTheOptionsWipesTheRestAndStartsInTheApartment()
    {
        FileBasedPrefs.SetInt("Subtitles", 1);
        FileBasedPrefs.SetString("language", "French");
        FileBasedPrefs.SetFloat("o_sfx", -12f);
        FileBasedPrefs.SetInt("CurrentDay", 5);
        FileBasedPrefs.SetInt("Currency", 300);
        File.WriteAllText(Path.Combine(SaveFolder, "SaveFile.es3"), "{}");
        Directory.CreateDirectory(Path.Combine(SaveFolder, "Backup"));
        File.WriteAllText(Path.Combine(SaveFolder, "Backup", "savebackup.txt"), "old save");
        Open();
        Resources.Load<Keybindings>("Keybindings").keybindingChecks[12].keyCode = KeyCode.G;

        menu.NEWGAME();
        Host.Step();
        // Uses == so that Unity's destroyed-object equality shows the old manager was destroyed.
        Assert.True(progress == null);
        Assert.False(File.Exists(Path.Combine(SaveFolder, "SaveFile.es3")));
        Assert.False(File.Exists(Path.Combine(SaveFolder, "Backup", "savebackup.txt")));
        Assert.Equal(KeyCode.E, Resources.Load<Keybindings>("Keybindings").keybindingChecks[12].keyCode);
        Host.Seconds(5.1f);

        Assert.Equal("Apartment", SceneManager.GetActiveScene().name);
        Assert.Equal(progressManager.instance, Assert.Single(Object.FindObjectsOfType<progressManager>()));
        Assert.Equal(("French", 0, 0), (progressManager.instance.language, progressManager.instance.currentDay, progressManager.instance.currency));
        Assert.Equal((1, 1), (FileBasedPrefs.GetInt("Subtitles"), FileBasedPrefs.GetInt("subtitle_tagHSelectorValue")));
        Assert.Equal(("French", -12f), (FileBasedPrefs.GetString("language"), FileBasedPrefs.GetFloat("o_sfx")));
        Assert.Equal((-1, -1), (FileBasedPrefs.GetInt("CurrentDay", -1), FileBasedPrefs.GetInt("Currency", -1)));
        Assert.Contains("\"Dream\"", File.ReadAllText(Path.Combine(SaveFolder, "saveData.txt")));
    }

    /// <summary>
    /// BeatGame is read on each call. Without it the error noise plays and the panel stays shut;
    /// with it the panel opens with Burger Barn selected.
    /// </summary>
    [Fact]
    public void EndlessModeOpensOnlyOnceTheGameIsBeaten()
    {
        Open();
        menu.ENDLESSMODE();
        Assert.False(endlessPanel.activeSelf);
        Assert.True(errorNoise.isPlaying);

        PlayerPrefs.SetInt("BeatGame", 1);
        menu.ENDLESSMODE();
        Assert.True(endlessPanel.activeSelf);
        Assert.Equal("Burger Barn", Selected.name);
    }

    /// <summary>
    /// Burger Barn loads BurgerFarm with lastScene City, and Happy Burger loads 50s_Diner with
    /// Sewers. Both set EndlessMode 1, day 8, Health and Energy 7 and HasWorked 0.
    /// </summary>
    [Theory]
    [InlineData(false, "BurgerFarm", "City")]
    [InlineData(true, "50s_Diner", "Sewers")]
    public void AnEndlessRunStartsOnDayEightInItsRestaurant(bool happyBurger, string scene, string lastScene)
    {
        Open();
        if (happyBurger) menu.ENDLESSMODEHAPPYBURGER(); else menu.ENDLESSMODEBURGERBARN();
        Host.Seconds(5.1f);

        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Assert.Equal((1, 8, 7, 7, 0), (FileBasedPrefs.GetInt("EndlessMode"), FileBasedPrefs.GetInt("CurrentDay"),
            FileBasedPrefs.GetInt("Health"), FileBasedPrefs.GetInt("Energy"), FileBasedPrefs.GetInt("HasWorked", -1)));
        Assert.Equal(lastScene, FileBasedPrefs.GetString("lastScene"));
    }

    /// <summary>
    /// Quitting saves the live currency, shuts Steam down and asks the host to quit. Wishlist opens
    /// one Steam store page in the overlay, and SurveyLink opens one URL through the host.
    /// </summary>
    [Fact]
    public void QuitSavesAndShutsSteamDownAndTheLinksAreRecorded()
    {
        Open();
        progress.currency = 42;
        menu.QUITGAME();
        Assert.Equal(42, FileBasedPrefs.GetInt("Currency"));
        Assert.True(SteamAPI.shutDown);
        Assert.True(Host.QuitRequested);

        menu.Wishlist();
        menu.SurveyLink();
        Assert.StartsWith("https://store.steampowered.com/app/", Assert.Single(SteamFriends.overlayPages));
        Assert.Equal("https://survey.example/feedback", Assert.Single(Host.OpenedUrls));
    }
}
