/*
 * Checks scene helpers, the benchmark scene and platform hooks, starting from the Intro scene.
 * Each test adds the scripts it needs to new objects, steps time or presses keys through Host, and
 * reads Active to see which scene a script switched to. Benchmark builds the benchmark's camera,
 * light, labels and Kuwahara effect inside a scene of the build, and two tests use it. Timed
 * behaviour is checked by advancing Host.Seconds to just before and just after each expected
 * deadline.
 */
using System.IO;
using System.Linq;
using Aura2API;
using KuwaharaFilter;
using TMPro;
using Unity.Cloud.UserReporting.Plugin;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

// Scene helpers, the benchmark scene and the platform hooks.
public class SceneHelperTests : MenuTest
{
    public SceneHelperTests() : base("Intro") { }

    static string Active => SceneManager.GetActiveScene().name;

    [Fact]
    public void MoveNextGoesOnInBuildOrderAndF1GoesBackToTheFirstScene()
    {
        new GameObject("Build Manager").AddComponent<BuildManager>();
        // From Intro, the next scene in build order is Main Menu.
        new GameObject("Next").AddComponent<movetoNextSceneScript>().MoveNextScene();
        Host.Step();
        Assert.Equal("Main Menu", Active);

        // A fresh BuildManager is added in Main Menu, where F1 loads Boot.
        new GameObject("Build Manager").AddComponent<BuildManager>();
        Host.Press(KeyCode.F1);
        Assert.Equal("Boot", Active);
    }

    [Fact]
    public void TheBlueScreenFreezesThePlayerPlaysItsErrorAndGoesToTheMenu()
    {
        pauseControllerScript pause = PlayScene();
        AudioSource error = null;
        Build("Blue Screen", go =>
        {
            error = go.AddComponent<AudioSource>();
            // playOnAwake is off, so the 5 s error clip plays only when the script starts it,
            // which it must do within one second.
            error.playOnAwake = false;
            error.clip = Clip("crash", 5f);
            Set(go.AddComponent<bluescreenScript>(), "errorSound", error);
        });
        Host.Step();

        // After a single step in a running play scene, the blue screen has disabled pausing,
        // flagged the player as paused and paused audio.
        Assert.False(pause.canPause);
        Assert.True(playerFunctionHelper.instance.playerIsPaused);
        Assert.True(AudioListener.pause);
        Host.Seconds(1f);
        Assert.True(error.isPlaying);
        // The switch to Main Menu lands between 2.9 and 3.1 s.
        Host.Seconds(1.9f);
        Assert.Equal("Intro", Active);
        Host.Seconds(0.2f);
        Assert.Equal("Main Menu", Active);
    }

    [Fact]
    public void TheCreditsTakeAKeyOnlyAfterTwelveSecondsThenFadeToTheMenu()
    {
        Host.Reset("End Credits");
        new GameObject("Credits").AddComponent<endCreditsScript>();
        // A key pressed at 11.5 s is ignored. By 12.1 s the same key spawns the fade-out canvas.
        Host.Seconds(11.5f);
        Host.Press(KeyCode.Space);
        Assert.Null(GameObject.Find("Fade Out Canvas(Clone)"));

        Host.Seconds(0.6f);
        Host.Press(KeyCode.Space);
        Assert.NotNull(GameObject.Find("Fade Out Canvas(Clone)"));
        // Audio volume reaches zero within 1.2 s of the key, and Main Menu is active by 6.1 s
        // after it.
        Host.Seconds(1.2f);
        Assert.True(AudioListener.volume <= 0f);
        Host.Seconds(4.9f);
        Assert.Equal("Main Menu", Active);
    }

    // The benchmark scene is not in the game's build list; here it runs in a scene of the build.
    benchmarkScript Benchmark(out TextMeshProUGUI current, out TextMeshProUGUI vsync)
    {
        benchmarkScript bench = null;
        TextMeshProUGUI c = null, v = null;
        // The Aura camera and light are what Low switches off and back on.
        Build("Benchmark Camera", go => go.AddComponent<AuraCamera>());
        Build("Directional Light", go => go.AddComponent<AuraLight>());
        Build("Benchmark", go =>
        {
            bench = go.AddComponent<benchmarkScript>();
            // Each label is injected by field name, as the scene would link it.
            foreach (string label in new[] { "lowest", "highest", "average", "cpu", "gpu", "cpufreq" }) Set(bench, label, Label(go, label));
            Set(bench, "current", c = Label(go, "current"));
            Set(bench, "vsyncView", v = Label(go, "vsync"));
            Set(bench, "kuwahara", go.AddComponent<AnisotropicKuwaharaEffect>());
        });
        (current, vsync) = (c, v);
        return bench;
    }

    [Fact]
    public void TheBenchmarkShowsTheFrameRateAndSetsQualityVsyncAndTheFilter()
    {
        benchmarkScript bench = Benchmark(out TextMeshProUGUI current, out TextMeshProUGUI vsync);
        // On start, quality 5 and VSync count 1 are set. The FPS label has updated by 0.6 s,
        // reading 60.
        Host.Step();
        Assert.Equal((5, 1), (QualitySettings.GetQualityLevel(), QualitySettings.vSyncCount));
        Host.Seconds(0.6f);
        Assert.Equal("Current FPS: 60", current.text);

        // Low sets quality 0 and switches the Aura camera off, then back on within 0.6 s, then
        // does the same with the light within a further 0.5 s.
        bench.Low();
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Assert.False(Object.FindObjectOfType<AuraCamera>().enabled);
        Host.Seconds(0.6f);
        Assert.True(Object.FindObjectOfType<AuraCamera>().enabled);
        Assert.False(Object.FindObjectOfType<AuraLight>().enabled);
        Host.Seconds(0.5f);
        Assert.True(Object.FindObjectOfType<AuraLight>().enabled);
        bench.Medium();
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        bench.High();
        Assert.Equal(5, QualitySettings.GetQualityLevel());

        // Starting from VSync count 1, one toggle sets it to 0 and shows "VSYNC OFF".
        bench.ToggleVsync();
        Assert.Equal((0, "VSYNC OFF"), (QualitySettings.vSyncCount, vsync.text));
        // Each Kuwahara toggle switches GaussSigma, first to 5 and then back to 0.83.
        bench.ToggleKuwahara();
        Assert.Equal(5f, bench.GetComponent<AnisotropicKuwaharaEffect>().GaussSigma);
        bench.ToggleKuwahara();
        Assert.Equal(0.83f, bench.GetComponent<AnisotropicKuwaharaEffect>().GaussSigma);
    }

    [Fact]
    public void BenchmarkKeysF12SetsFullHdRReloadsAndEscapeSavesTheResultsAndQuits()
    {
        benchmarkScript bench = Benchmark(out _, out _);
        // Starting windowed at 1280×720 shows that F12 switches to 1920×1080 fullscreen.
        Screen.SetResolution(1280, 720, false);
        Host.Step();
        Host.Press(KeyCode.F12);
        Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));

        // R reloads the active scene, so the benchmark object is destroyed (Unity's overloaded ==
        // null) and Intro stays active.
        Host.Press(KeyCode.R);
        Assert.True(bench == null);
        Assert.Equal("Intro", Active);

        bench = Benchmark(out _, out _);
        Host.Step();
        // Escape saves exactly one screenshot named BENCHMARK_RESULTS.png and requests quit. The
        // file is deleted so no file is left for later tests.
        Host.Press(KeyCode.Escape);
        string shot = ScreenCapture.saved.Single();
        Assert.Equal("BENCHMARK_RESULTS.png", Path.GetFileName(shot));
        Assert.True(File.Exists(shot));
        File.Delete(shot);
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void OffTheDeckTheDeckHookStaysSilentAndOnItItFires()
    {
        FileBasedPrefs.SetString("language", "English");
        progressManager progress = Managers();
        int fired = 0;
        GameObject deck = Build("Deck Only", go => go.AddComponent<steamDeckCheck>().action = new UnityEvent());
        deck.GetComponent<steamDeckCheck>().action.AddListener(() => fired++);
        new GameObject("DLC").AddComponent<dlcTest>();
        // Off the deck, the check logs "Running on steam deck: False" and the action is not
        // invoked.
        Host.Step();
        Assert.False(progress.onDeck);
        Assert.Contains("Running on steam deck: False", Host.Log);
        Assert.Equal(0, fired);
        NoErrors();

        // With onDeck set, disabling and re-enabling the object runs the check again, and the
        // action fires once.
        progress.onDeck = true;
        deck.SetActive(false);
        deck.SetActive(true);
        Assert.Equal(1, fired);
    }

    [Fact]
    public void ReportingIsConfiguredOnceAndTheMonitorReportsAfterTenSlowSeconds()
    {
        new GameObject("Reporting").AddComponent<UserReportingConfigureOnly>();
        Host.Step();
        var client = UnityUserReporting.CurrentClient;
        Assert.NotNull(client);
        // A second configurer must not replace the client that the first one created.
        new GameObject("Reporting 2").AddComponent<UserReportingConfigureOnly>();
        new GameObject("Monitor").AddComponent<FramerateMonitor>();
        Host.Step();
        Assert.Same(client, UnityUserReporting.CurrentClient);

        // Each frame lasts 0.125 s, so 80 frames are exactly 10 s. The run of 79 slow frames is
        // broken by Host.Step, since 79 plus 80 would otherwise pass ten seconds. After the step,
        // 80 slow frames send nothing and the 81st sends one report, so the slow time must go past
        // ten seconds.
        void SlowFrames(int n) { for (int i = 0; i < n; i++) Engine.Frame(0.125f); }
        SlowFrames(79);
        Host.Step();
        SlowFrames(80);
        Assert.Empty(client.sentReports);
        SlowFrames(1);
        Assert.Equal("FramerateMonitor", Assert.Single(client.sentReports).monitor);
    }

    [Fact]
    public void TheCloudPreconditionsThrowAsWritten()
    {
        // The length check accepts any value: "12345" at limit 5 passes and the number 123456
        // passes. "123456" throws an ArgumentException whose Message is just the parameter name.
        Unity.Cloud.Preconditions.ArgumentIsLessThanOrEqualToLength("12345", 5, "id");
        Unity.Cloud.Preconditions.ArgumentIsLessThanOrEqualToLength(123456, 5, "id");
        Assert.Equal("id", Assert.Throws<System.ArgumentException>(() => Unity.Cloud.Preconditions.ArgumentIsLessThanOrEqualToLength("123456", 5, "id")).Message);

        // A non-string 7 passes the check, while both null and whitespace throw
        // ArgumentNullException.
        Unity.Cloud.Preconditions.ArgumentNotNullOrWhitespace(7, "name");
        Assert.Throws<System.ArgumentNullException>(() => Unity.Cloud.Preconditions.ArgumentNotNullOrWhitespace(null, "name"));
        Assert.Throws<System.ArgumentNullException>(() => Unity.Cloud.Preconditions.ArgumentNotNullOrWhitespace("  ", "name"));
    }
}
