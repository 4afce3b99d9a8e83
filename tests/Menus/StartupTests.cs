/*
 * Drives the start-up menus through the MenuTest host. Each test builds the menu objects it needs,
 * steps or advances simulated time with Host, and checks the saved preferences, the active scene,
 * the shown text and the cursor. Timing tests bracket each delay with two waits, one just short of
 * it and one just past it, so an early transition and a late one both fail. The language tests
 * share a progressManager from Managers(), whose language field the localized components read.
 * Some tests also write FileBasedPrefs directly, to tell the saved language apart from the one in
 * use.
 */
using System.IO;
using Michsky.UI.ModernUIPack;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

// Consent, language pick, localized labels, intro, splash, loading hints, version.
public class ConsentTests : MenuTest
{
    /// <summary>
    /// The scene name given to the base is the one the scene assertions expect to stay active until
    /// the timed switch.
    /// </summary>
    public ConsentTests() : base("Permission") { }

    /// <summary>
    /// Yes stores 1 and No stores 0 under Permission. Either answer spawns the loading screen, and
    /// the menu follows 5 s later: at 4.9 s the scene is still Permission, and at 5.1 s it is Main
    /// Menu.
    /// </summary>
    [Theory]
    [InlineData(true, 1)]
    [InlineData(false, 0)]
    public void TheAnswerIsSavedAndTheMenuOpensAfterTheLoadingScreen(bool yes, int saved)
    {
        var consent = new GameObject("Permission").AddComponent<permissionScript>();
        // One step runs the component's first frame before an answer is given.
        Host.Step();
        if (yes) consent.Yes(); else consent.No();

        // The default of -1 matches neither stored value, so a missing key fails for both answers.
        Assert.Equal(saved, FileBasedPrefs.GetInt("Permission", -1));
        Assert.NotNull(GameObject.Find("Loading Screen(Clone)"));
        Host.Seconds(4.9f);
        Assert.Equal("Permission", SceneManager.GetActiveScene().name);
        Host.Seconds(0.2f);
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }
}

public class LanguageTests : MenuTest
{
    public LanguageTests() : base("Language Select Screen") { }

    /// <summary>
    /// Builds a selector and assigns its own AudioSource to music before the first step runs.
    /// </summary>
    static languageSelectorScript Selector()
    {
        languageSelectorScript selector = null;
        Build("Language Selector", go =>
        {
            selector = go.AddComponent<languageSelectorScript>();
            selector.music = go.AddComponent<AudioSource>();
        });
        return selector;
    }

    /// <summary>
    /// The choice must reach both progress and the save file, whose text must contain the quoted
    /// language and the ChoseLanguage key. The scene changes to Intro between 2.9 s and 3.1 s.
    /// </summary>
    [Fact]
    public void PickingALanguageSavesItAndGoesOnAfterThreeSeconds()
    {
        progressManager progress = Managers();
        languageSelectorScript selector = Selector();
        Host.Step();

        selector.Language("French");
        selector.Proceed();

        Assert.Equal("French", progress.language);
        Assert.Equal(1, FileBasedPrefs.GetInt("ChoseLanguage", 0));
        string saved = File.ReadAllText(Path.Combine(SaveFolder, "saveData.txt"));
        Assert.Contains("\"French\"", saved);
        Assert.Contains("\"ChoseLanguage\"", saved);
        Host.Seconds(2.9f);
        Assert.Equal("Language Select Screen", SceneManager.GetActiveScene().name);
        Host.Seconds(0.2f);
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// An unknown name leaves progress on English and never writes the language pref, so reading
    /// that pref still returns the default none.
    /// </summary>
    [Fact]
    public void AnUnlistedLanguageChangesNothing()
    {
        progressManager progress = Managers();
        progress.language = "English";
        languageSelectorScript selector = Selector();
        Host.Step();
        selector.Language("Klingon");

        Assert.Equal("English", progress.language);
        Assert.Equal("none", FileBasedPrefs.GetString("language", "none"));
    }

    /// <summary>
    /// The thirteen names fill the selector in order, which puts German at index 10.
    /// </summary>
    [Fact]
    public void TheSelectorShowsTheLanguageInUseAndFollowsItOnP()
    {
        progressManager progress = Managers();
        progress.language = "German";
        HorizontalSelector selector = null;
        Build("Language", go =>
        {
            selector = go.AddComponent<HorizontalSelector>();
            foreach (string name in new[] { "English", "Spanish", "Portuguese", "Russian", "French", "Turkish", "Simplified Chinese", "Traditional Chinese", "Korean", "Japanese", "German", "Italian", "Polish" })
                selector.CreateNewItem(name);
            go.AddComponent<loc_languageMemoryScript>();
        });
        Host.Step();
        Assert.Equal("German", selector.shownTitle);

        // On a P press, an unlisted language leaves the selector at German's index 10 instead of
        // moving it.
        progress.language = "Klingon";
        Host.Press(KeyCode.P);
        Assert.Equal(10, selector.index);

        // A listed language is picked up on the next P press.
        progress.language = "Japanese";
        Host.Press(KeyCode.P);
        Assert.Equal("Japanese", selector.shownTitle);
    }
}

public class LocalizedLabelTests : MenuTest
{
    public LocalizedLabelTests() : base("Main Menu") { }

    /// <summary>
    /// French is set both in progress and in the saved pref, because the credits label reads the
    /// pref while the other labels follow progress.
    /// </summary>
    [Fact]
    public void LabelsShowTheLanguageInUseAndFollowItOnRefresh()
    {
        progressManager progress = Managers();
        progress.language = "French";
        FileBasedPrefs.SetString("language", "French");
        TextMeshProUGUI plain = null, large = null, credits = null, objective = null;
        ButtonManager button = null;
        loc_textElement plainLoc = null;
        loc_textElementLarge largeLoc = null;
        Build("Labels", go =>
        {
            plainLoc = Child(go, "Plain").AddComponent<loc_textElement>();
            plainLoc.english = "Options"; plainLoc.french = "Paramètres";
            largeLoc = Child(go, "Large").AddComponent<loc_textElementLarge>();
            largeLoc.english = "Welcome"; largeLoc.french = "Bienvenue";
            GameObject b = Child(go, "Button");
            b.AddComponent<TextMeshProUGUI>();
            button = b.AddComponent<ButtonManager>();
            var buttonLoc = b.AddComponent<loc_textElementButton>();
            buttonLoc.english = "QUIT"; buttonLoc.french = "QUITTER";
            var creditsLoc = Child(go, "Credits").AddComponent<loc_endCredits>();
            creditsLoc.english = "Thanks"; creditsLoc.french = "Merci";
            // The objective label starts in English, and loc_objective is expected to swap in the
            // French wording on the first step.
            objective = Label(go, "Objective Text");
            objective.text = "GO HOME";
            objective.gameObject.AddComponent<loc_objective>();
            plain = plainLoc.GetComponent<TextMeshProUGUI>();
            large = largeLoc.gameObject.AddComponent<TextMeshProUGUI>();
            credits = creditsLoc.gameObject.AddComponent<TextMeshProUGUI>();
        });
        Host.Step();

        // After one step every label shows French, including the objective translated from GO
        // HOME.
        Assert.Equal(("Paramètres", "Bienvenue", "QUITTER", "Merci", "Rentrer à la maison"),
            (plain.text, large.text, button.buttonText, credits.text, objective.text));

        // English is brought back through the plain label's ForceRefresh, a P press and
        // loc_objective's ForceRefresh before the check.
        progress.language = "English";
        plainLoc.ForceRefresh();
        Host.Press(KeyCode.P);
        // The objective text is given the English wording again before its refresh runs.
        objective.text = "GO HOME";
        loc_objective.instance.ForceRefresh();
        Assert.Equal(("Options", "Welcome", "GO HOME"), (plain.text, large.text, objective.text));

        // The button text is only checked after the button is switched off and on again and a step
        // has run.
        button.gameObject.SetActive(false);
        button.gameObject.SetActive(true);
        Host.Step();
        Assert.Equal("QUIT", button.buttonText);
    }

    /// <summary>
    /// Progress says English but the pref says Spanish, and the credits show Gracias, so the
    /// credits read the saved pref.
    /// </summary>
    [Fact]
    public void TheCreditsFollowTheSavedLanguageNotTheOneInUse()
    {
        progressManager progress = Managers();
        progress.language = "English";
        FileBasedPrefs.SetString("language", "Spanish");
        TextMeshProUGUI text = null;
        Build("Credits", go =>
        {
            text = go.AddComponent<TextMeshProUGUI>();
            var loc = go.AddComponent<loc_endCredits>();
            loc.english = "Thanks"; loc.spanish = "Gracias";
        });
        Host.Step();
        Assert.Equal("Gracias", text.text);
    }
}

public class IntroTests : MenuTest
{
    public IntroTests() : base("Intro") { }

    /// <summary>
    /// A key at 3 s does nothing, while one at 4.1 s moves to Main Menu, so skipping becomes
    /// possible at some point between the two.
    /// </summary>
    [Fact]
    public void AKeyAfterFourSecondsSkipsToTheMenu()
    {
        new GameObject("Intro").AddComponent<introSceneScript>();
        Host.Seconds(3f);
        Host.Press(KeyCode.Space);
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);

        Host.Seconds(1.1f);
        Host.Press(KeyCode.Space);
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Left alone, the intro is still active at 13.9 s and has moved to Main Menu by 14.1 s.
    /// </summary>
    [Fact]
    public void WithoutAKeyTheMenuComesAfterFourteenSeconds()
    {
        new GameObject("Intro").AddComponent<introSceneScript>();
        Host.Seconds(13.9f);
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
        Host.Seconds(0.2f);
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Both splashes start hidden and show after the left and right clicks. The small one is gone
    /// by 2.1 s, while the big one lasts until some point between 2.1 s and 3.5 s.
    /// </summary>
    [Fact]
    public void SplashesShowOnFireForTheirTime()
    {
        GameObject big = new GameObject("Big"), small = new GameObject("Small");
        new GameObject("Splashes", typeof(Big_Splash), typeof(Small_Splash));
        Object.FindObjectOfType<Big_Splash>().BigSplash = big;
        Object.FindObjectOfType<Small_Splash>().SmallSplash = small;
        Host.Step();
        Assert.False(big.activeSelf || small.activeSelf);

        Host.Press(KeyCode.Mouse0);
        Host.Press(KeyCode.Mouse1);
        Assert.True(big.activeSelf && small.activeSelf);
        Host.Seconds(2.1f);
        Assert.True(big.activeSelf);
        Assert.False(small.activeSelf);
        Host.Seconds(1.4f);
        Assert.False(big.activeSelf);
    }

    /// <summary>
    /// The loading screen prefab picks its hint text from the language held in progress.
    /// </summary>
    [Theory]
    [InlineData("English", "You need to clock out before you leave!")]
    [InlineData("French", "Tu dois pointer avant de partir")]
    public void TheLoadingScreenShowsAHintInTheLanguage(string language, string hint)
    {
        Managers().language = language;
        Object.Instantiate(Resources.Load<GameObject>("UI/Loading Screen"));
        Host.Step();
        Assert.Equal(hint, GameObject.Find("Hint Text").GetComponent<TextMeshProUGUI>().text);
    }

    /// <summary>
    /// Only the end of the label is compared, so any text before the colon is accepted.
    /// </summary>
    [Fact]
    public void TheVersionIsShown()
    {
        TextMeshProUGUI label = Label("Version Number");
        new GameObject("Version").AddComponent<versionNo>();
        Host.Step();
        Assert.EndsWith(": Version " + Application.version, label.text);
    }
}
