/*
 * Drives the pause menu in a play scene built by PlayScene, checking each option it applies and
 * what it writes to FileBasedPrefs. Open builds the scene and caches the progress, player and
 * post-processing instances, so tests can read their state. DisplaySelectors adds the two
 * selectors that call the menu's handlers. Several tests reset the host to another scene, or seed
 * saved values, before calling Open, to show what the pause controller reapplies when it starts.
 * Keys are pressed through Host, and Host.Seconds advances time to check delayed effects.
 */
using System.IO;
using System.Linq;
using InControl;
using KinematicCharacterController.Examples;
using Michsky.UI.ModernUIPack;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

// The pause menu and the options it saves and applies.
public class PauseTests : MenuTest
{
    public PauseTests() : base("BurgerFarm") { }

    /// <summary>
    /// These are set by Open, so each test calls Open before it reads them.
    /// </summary>
    progressManager progress;
    playerFunctionHelper player;
    postProcessingControlScript effects;
    pauseControllerScript pause;

    void Open()
    {
        // PlayScene has already stepped the host twice, so the static instances read next are in
        // place.
        pause = PlayScene();
        (progress, player, effects) = (progressManager.instance, playerFunctionHelper.instance, postProcessingControlScript.instance);
    }

    ExampleCharacterCamera Cam => ExampleCharacterCamera.instance;

    /// <summary>
    /// GetFloat returns false for a parameter the mixer lacks. Returning NaN then makes any
    /// Assert.Equal fail, rather than matching a default of 0.
    /// </summary>
    static float Mixer(AudioMixer mixer, string parameter) => mixer.GetFloat(parameter, out float v) ? v : float.NaN;

    [Fact]
    public void EscapePausesTheGameAndThePadsCommandResumesIt()
    {
        Open();
        // A single Escape press pauses the game: time scale goes to 0, the audio listener pauses,
        // the cursor shows and the player is flagged as paused.
        Host.Press(KeyCode.Escape);
        Assert.True(pause.isPaused);
        Assert.Equal((0f, true, true, true), (Time.timeScale, AudioListener.pause, Cursor.visible, player.playerIsPaused));
        Assert.True(Menu(pause, "pauseMenu").activeSelf);

        // The pad's Command is held for one step and released on the next. After both steps the
        // game has resumed and the pause menu is hidden.
        var pad = new InputDevice("Pad");
        Host.SetDevice(pad);
        pad.Command.SetPressed(true);
        Host.Step();
        pad.Command.SetPressed(false);
        Host.Step();
        Assert.False(pause.isPaused);
        Assert.Equal((1f, false, false), (Time.timeScale, AudioListener.pause, Cursor.visible));
        Assert.False(Menu(pause, "pauseMenu").activeSelf);
        // Time scale, audio and cursor are restored at once, but the player's paused flag clears
        // only after a short delay, so it is checked 0.2 s later.
        Host.Seconds(0.2f);
        Assert.False(player.playerIsPaused);
        NoErrors();
    }

    [Fact]
    public void PauseIsRefusedWhenNotAllowedInATutorialWhenDeadOrWhileRebinding()
    {
        Open();
        // Each of the four blockers is set alone around one Escape press and cleared afterwards.
        // This shows that any one of them on its own refuses the pause.
        pause.canPause = false;
        Host.Press(KeyCode.Escape);
        pause.canPause = true;
        player.tutorial = true;
        Host.Press(KeyCode.Escape);
        player.tutorial = false;
        playerHudScript.instance.dead = true;
        Host.Press(KeyCode.Escape);
        playerHudScript.instance.dead = false;
        pause.isRebindindKeys = true;
        Host.Press(KeyCode.Escape);
        Assert.False(pause.isPaused);
        Assert.Equal(1f, Time.timeScale);

        // With every blocker cleared, the same key pauses, which shows the earlier refusals came
        // from the flags.
        pause.isRebindindKeys = false;
        Host.Press(KeyCode.Escape);
        Assert.True(pause.isPaused);
    }

    [Fact]
    public void InTheMainMenuEscapeOnlyGoesBackToTheRootMenuAndTheHudIsNotSaved()
    {
        // In the Main Menu scene, Escape closes the open sub-menu and returns to the pause menu
        // root without pausing the game.
        Host.Reset("Main Menu");
        Open();
        pause.Settings();
        Assert.True(Menu(pause, "settingsMenu").activeSelf);
        Host.Press(KeyCode.Escape);

        Assert.False(Menu(pause, "settingsMenu").activeSelf);
        Assert.True(Menu(pause, "pauseMenu").activeSelf);
        // Focus moves to the object set as mainMenuSelectorAfterBackButton, so keyboard and pad
        // navigation lands on a button.
        Assert.Equal("Main Menu Button", EventSystem.current.currentSelectedGameObject.name);
        Assert.False(pause.isPaused);
        Assert.Equal(1f, Time.timeScale);
        // In the main menu the HUD value is not written: the -1 default comes back, so no
        // hud_visibility key was saved.
        pause.ChangeHudVisibility(0.3f);
        Assert.Equal(-1f, FileBasedPrefs.GetFloat("hud_visibility", -1f));
    }

    // The anti-aliasing and anisotropic selectors, tagged as the scene tags them, each item's event
    // calling the pause menu's handler with the item's index; started.
    (HorizontalSelector aliasing, HorizontalSelector aniso) DisplaySelectors()
    {
        // Each selector is parented to the pause canvas, and its selectorTag matches the prefs key
        // the scene tags it with.
        HorizontalSelector Selector(string tag, int items, System.Action<int> handler)
        {
            HorizontalSelector selector = null;
            Build(tag, go =>
            {
                selector = go.AddComponent<HorizontalSelector>();
                selector.selectorTag = tag;
                for (int i = 0; i < items; i++)
                {
                    // Each listener captures its own copy of the index. Capturing the shared loop
                    // variable i would pass the final value of items to every listener.
                    int item = i;
                    selector.CreateNewItem(tag + item);
                    selector.itemList[item].onItemSelect.AddListener(() => handler(item));
                }
            }, pause.transform);
            return selector;
        }
        // Anti-aliasing gets three items and anisotropic filtering gets two. One step starts both
        // selectors before the caller uses them.
        var selectors = (Selector("o_antialiasing", 3, pause.ChangeAliasing), Selector("o_anisotropic", 2, pause.ChangeAniso));
        Host.Step();
        return selectors;
    }

    [Fact]
    public void DisplayOptionsApplyAtOnceAreSavedOnResumeAndComeBackOnRestart()
    {
        Open();
        var (aliasing, aniso) = DisplaySelectors();
        Host.Press(KeyCode.Escape);
        // Quality 0, resolution index 2 and FPS lock 1 are expected to give Low quality, 2560×1440
        // fullscreen, VSync off and a 90 fps target, all applied before any resume.
        pause.ChangeGraphics(0);
        pause.ChangeResolution(2);
        pause.ChangeFPSLock(1);
        // Two forward clicks on anti-aliasing end at the 4x setting. One forward click on the
        // anisotropic selector turns filtering on.
        aliasing.ForwardClick();
        aliasing.ForwardClick();
        aniso.ForwardClick();

        Assert.Equal((2560, 1440, true), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.Equal((0, 0, 90), (QualitySettings.GetQualityLevel(), QualitySettings.vSyncCount, Application.targetFrameRate));
        Assert.Equal((4, AnisotropicFiltering.Enable), (QualitySettings.antiAliasing, QualitySettings.anisotropicFiltering));
        Assert.Equal(("Low", "VSync Off", "4x Multisampling", "Enabled"), (Get<TextMeshProUGUI>(pause, "graphicsQuality").text,
            Get<TextMeshProUGUI>(pause, "vsyncSelection").text, Get<TextMeshProUGUI>(pause, "antiAliasingSelection").text,
            Get<TextMeshProUGUI>(pause, "anisotropicSelection").text));
        // The second Escape resumes the game. This is when resolution, quality and the fps lock
        // are written; the -1 defaults would show if a key were missing.
        Host.Press(KeyCode.Escape);
        Assert.Equal((2560, 1440, 0, 1), (FileBasedPrefs.GetInt("o_resw"), FileBasedPrefs.GetInt("o_resh"),
            FileBasedPrefs.GetInt("o_quality", -1), FileBasedPrefs.GetInt("o_targetfps", -1)));

        // After the reload, the saved quality, anti-aliasing and anisotropic values must come back
        // once the selectors start.
        Host.Reset("BurgerFarm");
        Open();
        DisplaySelectors();
        Assert.Equal((0, 4, AnisotropicFiltering.Enable), (QualitySettings.GetQualityLevel(), QualitySettings.antiAliasing, QualitySettings.anisotropicFiltering));
    }

    [Fact]
    public void SoundHudMouseAndCaptionOptionsSaveAndApply()
    {
        Open();
        TextMeshProUGUI captions = Label("Closed Captioning");
        captions.text = "[sizzling]";
        // A single SFX value sets both SFXVOLUME and FOLEY on the sfx mixer. Music goes to
        // MUSICVOLUME on its own mixer.
        pause.ChangeSFX(-10f);
        pause.ChangeMusic(-20f);
        pause.ChangeHudVisibility(0.4f);
        // Mode 2 inverts only the Y axis. This gives InvertX false, InvertY true, the label
        // "Vertical Axis", and saved values of o_invertx 0 and o_inverty 1.
        pause.InvertMouse(2);
        pause.MouseSensitivity(2.5f);
        // Turning captions off clears the caption text at once and saves o_CC as 0. Turning them
        // back on saves 1.
        pause.ClosedCaptioningToggle(false);

        Assert.Equal((-10f, -10f, -20f), (Mixer(Get<AudioMixer>(pause, "sfx"), "SFXVOLUME"), Mixer(Get<AudioMixer>(pause, "sfx"), "FOLEY"),
            Mixer(Get<AudioMixer>(pause, "music"), "MUSICVOLUME")));
        Assert.Equal(0.4f, Get<CanvasGroup>(pause, "canvasGroup").alpha);
        Assert.Equal((false, true, 2.5f), (Cam.InvertX, Cam.InvertY, Cam.RotationSpeed));
        Assert.Equal("Vertical Axis", Get<TextMeshProUGUI>(pause, "invertMouse").text);
        Assert.Equal("", captions.text);
        Assert.Equal((-10f, -20f, 0.4f, 2.5f), (FileBasedPrefs.GetFloat("o_sfx"), FileBasedPrefs.GetFloat("o_music"),
            FileBasedPrefs.GetFloat("hud_visibility"), FileBasedPrefs.GetFloat("o_mousesensitivity")));
        Assert.Equal((0, 1, 0), (FileBasedPrefs.GetInt("o_invertx", -1), FileBasedPrefs.GetInt("o_inverty"), FileBasedPrefs.GetInt("o_CC", -1)));

        pause.ClosedCaptioningToggle(true);
        Assert.Equal(1, FileBasedPrefs.GetInt("o_CC"));
    }

    [Fact]
    public void SubtitlesAndLanguageAreSavedAndTheLabelsFollowTheLanguage()
    {
        Open();
        TextMeshProUGUI subtitles = null, options = null;
        // The subtitle text is handed to the system through subtitleText, and the same object is
        // kept in a local for the asserts.
        Build("Subtitles", go => go.AddComponent<screenspaceSubtitleSystem>().subtitleText = subtitles = go.AddComponent<TextMeshProUGUI>());
        Build("Options Title", go =>
        {
            options = go.AddComponent<TextMeshProUGUI>();
            var loc = go.AddComponent<loc_textElement>();
            loc.english = "Options"; loc.french = "Paramètres";
        });
        Host.Step();
        // The text is disabled after start, so the toggle's effect on enabled can be seen.
        subtitles.enabled = false;

        // Index 1 turns subtitles on, saves 1, enables the text and sets the English label.
        pause.ToggleSubtitles(1);
        Assert.Equal((1, true), (FileBasedPrefs.GetInt("Subtitles"), subtitles.enabled));
        Assert.Equal("Subtitles Enabled", Get<TextMeshProUGUI>(pause, "subtitleSelection").text);

        // SetLanguage updates the progress language, saves it and relabels loc_textElement text at
        // once. Labels set later, such as the subtitle selection, then appear in French.
        pause.SetLanguage("French");
        Assert.Equal(("French", "French", "Paramètres"), (progress.language, FileBasedPrefs.GetString("language"), options.text));
        pause.ToggleSubtitles(0);
        Assert.Equal((0, false), (FileBasedPrefs.GetInt("Subtitles", -1), subtitles.enabled));
        Assert.Equal("Désactivés", Get<TextMeshProUGUI>(pause, "subtitleSelection").text);
    }

    [Fact]
    public void PostProcessingAndColourFilterSaveAndApplyAndAMissingProfileFallsBackToVhs()
    {
        Open();
        // With nothing saved, start selects profile 0 and saves "VHS" as the profile name.
        Assert.Same(effects.profiles[0], effects.volume.profile);
        Assert.Equal("VHS", FileBasedPrefs.GetString("postprocessingprofile"));

        // NOIR maps to profiles[4].
        pause.SelectPostProcessing("NOIR");
        pause.SelectColorOption("Tritanopia");
        // "Sepia" is not taken as a colour mode, so both the filter and the saved value stay at
        // Tritanopia.
        pause.SelectColorOption("Sepia");
        Assert.Same(effects.profiles[4], effects.volume.profile);
        Assert.Equal(ColorBlindMode.Tritanopia, GameObject.Find("Camera").GetComponent<ColorBlindFilter>().mode);
        Assert.Equal(("NOIR", "Tritanopia"), (FileBasedPrefs.GetString("postprocessingprofile"), FileBasedPrefs.GetString("colormode")));
    }

    [Fact]
    public void StartReappliesWhatIsSaved()
    {
        // These values are written before Open, and start must apply each of them.
        FileBasedPrefs.SetInt("o_resw", 2560);
        FileBasedPrefs.SetInt("o_resh", 1080);
        FileBasedPrefs.SetInt("o_quality", 1);
        FileBasedPrefs.SetFloat("o_music", -5f);
        FileBasedPrefs.SetFloat("o_sfx", -6f);
        // As with FPS lock 1 in the display test, a saved 1 means VSync off with a 90 fps target.
        FileBasedPrefs.SetInt("o_targetfps", 1);
        FileBasedPrefs.SetFloat("o_mousesensitivity", 3f);
        // Only o_invertx is saved, so InvertY stays false.
        FileBasedPrefs.SetInt("o_invertx", 1);
        // "OLD TV" maps to profiles[3].
        FileBasedPrefs.SetString("postprocessingprofile", "OLD TV");
        FileBasedPrefs.SetString("colormode", "Protanopia");
        Open();

        Assert.Equal((2560, 1080, 1), (Screen.width, Screen.height, QualitySettings.GetQualityLevel()));
        Assert.Equal((0, 90), (QualitySettings.vSyncCount, Application.targetFrameRate));
        Assert.Equal((-5f, -6f), (Mixer(Get<AudioMixer>(pause, "music"), "MUSICVOLUME"), Mixer(Get<AudioMixer>(pause, "sfx"), "SFXVOLUME")));
        Assert.Equal((3f, true, false), (Cam.RotationSpeed, Cam.InvertX, Cam.InvertY));
        Assert.Same(effects.profiles[3], effects.volume.profile);
        Assert.Equal(ColorBlindMode.Protanopia, GameObject.Find("Camera").GetComponent<ColorBlindFilter>().mode);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void QuitSavesOrInEndlessModeOnlyKeepsTheBackupThenGoesToTheMenu(bool endless)
    {
        // Endless mode is saved before start, so the whole session runs in it.
        if (endless) FileBasedPrefs.SetInt("EndlessMode", 1);
        Open();
        progress.currency = 77;
        Host.Press(KeyCode.Escape);
        // Quit is expected to save the last scene and the currency only outside endless mode. In
        // both cases it writes the save as JSON to Backup/savebackup.txt.
        pause.Quit();

        Assert.Equal(endless ? "none" : "BurgerFarm", FileBasedPrefs.GetString("lastScene", "none"));
        Assert.Equal(endless ? -1 : 77, FileBasedPrefs.GetInt("Currency", -1));
        Assert.Equal(FileBasedPrefs.GetSaveFileAsJson(), File.ReadAllText(Path.Combine(SaveFolder, "Backup", "savebackup.txt")));
        // Quitting spawns the error screen and unpauses time. The menu scene loads between 2.9 and
        // 3.1 s later.
        Assert.NotNull(GameObject.Find("Error Screen(Clone)"));
        Assert.Equal(1f, Time.timeScale);
        Host.Seconds(2.9f);
        Assert.Equal("BurgerFarm", SceneManager.GetActiveScene().name);
        Host.Seconds(0.2f);
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ABugReportOfTenCharactersOrMoreGoesToDishookAndTheWishlistOpensTheStore()
    {
        Open();
        TextMeshProUGUI report = Label("Report Text"), name = Label("Your Name Field"), email = Label("Your Email Field"), sent = Label("Message Sent!");
        sent.enabled = false;
        // "It broke" has 8 characters, below the ten-character minimum. Nothing is sent, no error
        // is logged and the sent label stays hidden.
        report.text = "It broke";
        pause.SendReport();
        Assert.False(sent.enabled);
        Assert.Empty(Host.Errors);

        Host.Press(KeyCode.Escape);
        pause.BugReport();
        (report.text, name.text, email.text) = ("The fryer clips through the wall.", "Sam", "sam@example.com");
        // A long enough report is sent and logs an error starting with "Dishook:". The name and
        // email fields are cleared, while the report text stays.
        pause.SendReport();
        Assert.Contains(Host.Errors, e => e.StartsWith("Dishook: \"YOUR_DISCORD_WEBHOOK_URL\""));
        Assert.True(sent.enabled);
        Assert.Equal(("The fryer clips through the wall.", "", ""), (report.text, name.text, email.text));
        // The sent label hides itself 5 s after sending.
        Host.Seconds(5f);
        Assert.False(sent.enabled);
        // Pausing again and waiting more than 4 s must not bring the label back.
        Host.Press(KeyCode.Escape);
        Host.Seconds(4.1f);
        Assert.False(sent.enabled);

        // WishList opens exactly one URL, a store page.
        pause.WishList();
        Assert.StartsWith("https://store.steampowered.com/app/", Assert.Single(Host.OpenedUrls));
    }
}
