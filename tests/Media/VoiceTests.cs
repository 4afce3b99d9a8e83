using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

// The narrator's quips and the companion in the closet.
public class VoiceTests : MediaTest
{
    readonly TextMeshProUGUI subtitle;
    readonly Collider player;

    public VoiceTests()
    {
        player = Player();
        subtitle = Subtitles();
    }

    vicHintManagerScript Vic(float timeToQuip)
    {
        vicHintManagerScript vic = null;
        Build("V.I.C.", go =>
        {
            vic = go.AddComponent<vicHintManagerScript>();
            Source(go);
            Set(vic, "vicLines", Enumerable.Range(0, 16).Select(i => Clip("Line " + i, 3f)).ToArray());
            vic.subtitleCards_English = Cards("English", 16);
            vic.subtitleCards_Spanish = Cards("Spanish", 16);
            vic.timeToQuip = timeToQuip;
        });
        return vic;
    }

    static int Line(vicHintManagerScript vic)
    {
        AudioSource voice = vic.GetComponent<AudioSource>();
        return voice.isPlaying ? int.Parse(voice.clip.name.Split(' ')[1]) : -1;
    }

    /// <summary>
    /// With a 60 s timer nothing plays at 59.9 s, and a line from 0 to 3 plays by 60.1 s. Ten
    /// seconds later the saved vicQuipTimer is about 10. Twenty more seconds pass, yet after
    /// loading City the timer is about 10 again, so it is read back from the save.
    /// </summary>
    [Fact]
    public void TheNarratorQuipsWhenHisTimerIsDueAndTheTimerIsSavedAndReadBack()
    {
        Hud();
        Progress.rec1 = 1;
        FileBasedPrefs.SetInt("iBlakeFirstTime", 1);
        vicHintManagerScript vic = Vic(60f);
        Host.Seconds(59.9f);
        Assert.Equal(-1, Line(vic));
        Host.Seconds(0.2f);
        int line = Line(vic);
        Assert.InRange(line, 0, 3);
        Assert.Equal("English " + line, subtitle.text);

        Host.Seconds(10f);
        Progress.SaveData();
        Assert.InRange(FileBasedPrefs.GetFloat("vicQuipTimer"), 9.8f, 10.2f);
        Host.Seconds(20f);
        Host.SceneContents = scene => Label("Objective Text");
        SceneManager.LoadScene("City");
        Host.Step();
        Assert.InRange(vic.quipTimer, 9.8f, 10.3f);
    }

    /// <summary>
    /// Each row maps progress to a range of line indices: Flashed gives 12 to 15, rec3 with rec2
    /// gives 8 to 11, rec2 on day 5 gives 4 to 7, rec2 on day 4 gives silence and an empty
    /// subtitle, and no progress gives 0 to 3. In every row the timer is back near zero by 1.1 s.
    /// </summary>
    [Theory]
    [InlineData(1, 0, 0, 0, 12, 15)]
    [InlineData(0, 1, 1, 0, 8, 11)]
    [InlineData(0, 0, 1, 5, 4, 7)]
    [InlineData(0, 0, 1, 4, -1, -1)]
    [InlineData(0, 0, 0, 0, 0, 3)]
    public void TheLinesFollowTheStory(int flashed, int rec3, int rec2, int day, int first, int last)
    {
        Progress.language = "Spanish";
        Progress.rec1 = 1;
        (Progress.rec2, Progress.rec3, Progress.currentDay) = (rec2, rec3, day);
        FileBasedPrefs.SetInt("iBlakeFirstTime", 1);
        FileBasedPrefs.SetInt("Flashed", flashed);
        vicHintManagerScript vic = Vic(1f);
        Host.Seconds(1.1f);
        int line = Line(vic);
        Assert.InRange(line, first, last);
        Assert.Equal(line < 0 ? "" : "Spanish " + line, subtitle.text);
        Assert.InRange(vic.quipTimer, 0f, 0.2f);
    }

    /// <summary>
    /// Rows cover the companion not yet met, the Sewers flag set, and another subtitle on screen.
    /// In each the narrator stays silent and its timer runs past the 1 s due time instead of
    /// restarting.
    /// </summary>
    [Theory]
    [InlineData(0, 0, false)]
    [InlineData(1, 1, false)]
    [InlineData(1, 0, true)]
    public void TheNarratorKeepsQuietBeforeTheCompanionAfterTheSewersAndOverOtherSubtitles(int met, int sewers, bool busy)
    {
        Progress.rec1 = 1;
        FileBasedPrefs.SetInt("iBlakeFirstTime", met);
        FileBasedPrefs.SetInt("Sewers", sewers);
        vicHintManagerScript vic = Vic(1f);
        if (busy) screenspaceSubtitleSystem.instance.StartSubtitle(Card("Someone else", 5f));
        Host.Seconds(1.5f);
        Assert.Equal(-1, Line(vic));
        Assert.True(vic.quipTimer > 1f);
    }

    iBlakeScript iBlake;
    GameObject plug, introTrigger;
    AudioSource voice;

    void Closet()
    {
        burgerBombScript bomb = null;
        Build("iBlake Bomb", go =>
        {
            go.transform.position = new Vector3(0, 0, 20);
            bomb = go.AddComponent<burgerBombScript>();
            foreach (string f in new[] { "idleTick", "countdownSound", "explosionSound" }) Set(bomb, f, Source(f, go.transform));
            Set(bomb, "explosionSounds", new[] { Clip("Boom", 2f) });
            Child(go, "Smoke").AddComponent<ParticleSystem>();
        });
        Build("iBlake", go =>
        {
            iBlake = go.AddComponent<iBlakeScript>();
            Set(iBlake, "plug", plug = Child(go, "Plug"));
            Set(iBlake, "iBlakeBomb", bomb);
            Set(iBlake, "iBlakeLines", new[] { Clip("Intro", 12f), Clip("First Visit", 4f) });
            Set(iBlake, "iBlakeQuips", new[] { Clip("Quip A", 2f), Clip("Quip B", 2f) });
            Set(iBlake, "iBlakeAudioSource", voice = Source("Voice", go.transform));
            introTrigger = Child(go, "Intro Trigger");
            introTrigger.AddComponent<iblaketrig>();
            introTrigger.SetActive(false);
            Set(iBlake, "iblakeFirstTimeTrigger", introTrigger);
        });
        Host.Step();
    }

    /// <summary>
    /// Entering the active intro trigger destroys it, opens the dialogue box, shows subtitle 2,
    /// plays Intro and saves iBlakeIntro. The countdown sound is playing by 3.1 s; by 8.1 s the
    /// bomb is gone and the plug is off.
    /// </summary>
    [Fact]
    public void TheIntroCallsThePlayerBlowsTheBombAndUnplugsTheCompanion()
    {
        FileBasedPrefs.SetInt("rec1", 1);
        Closet();
        Assert.True(introTrigger.activeSelf);
        introTrigger.SendMessage("OnTriggerEnter", player);
        Host.Step();
        // Uses == so that Unity's destroyed-object equality reports the trigger as gone.
        Assert.True(introTrigger == null);
        Assert.Equal(("Is your closet talking?", "Where is that noise coming from? Go investigate!", true), Shown(Box));
        Assert.Equal("English 2", subtitle.text);
        Assert.True(Played(voice, "Intro"));
        Assert.Equal(1, FileBasedPrefs.GetInt("iBlakeIntro"));
        Host.Seconds(3.1f);
        Assert.True(GameObject.Find("countdownSound").GetComponent<AudioSource>().isPlaying);
        Host.Seconds(5f);
        Assert.Null(GameObject.Find("iBlake Bomb"));
        Assert.False(plug.activeSelf);
    }

    /// <summary>
    /// Without rec1, the trigger stays off while the plug and bomb remain. With rec1 and the intro
    /// already done, the trigger stays off and both plug and bomb are gone.
    /// </summary>
    [Theory]
    [InlineData(0, 0, false, true)]
    [InlineData(1, 1, false, false)]
    public void BeforeTheRecordingTheClosetStaysShutAndAfterTheIntroItStaysOpen(int rec1, int intro, bool trigger, bool plugged)
    {
        FileBasedPrefs.SetInt("rec1", rec1);
        FileBasedPrefs.SetInt("iBlakeIntro", intro);
        Closet();
        Host.Step();
        Assert.Equal((trigger, plugged, plugged), (introTrigger.activeSelf, plug.activeSelf, GameObject.Find("iBlake Bomb") != null));
    }

    /// <summary>
    /// The first entry saves iBlakeFirstTime, shows subtitle 1 in the chosen language and plays
    /// First Visit. It opens the localized Fabricator box between 4.9 and 5.1 s. Two entries back
    /// to back then add only one clip, a quip.
    /// </summary>
    [Theory]
    [InlineData("English", "The Fabricator", "Use the Fabricator to create new items. It was made by someone named 'E7'")]
    [InlineData("Spanish", "Fabricador", "El fabricador sirve para crear objetos nuevos. Lo creó un tal «E7».")]
    public void TheFirstVisitIntroducesTheFabricatorAndLaterVisitsGetQuips(string language, string title, string text)
    {
        Progress.language = language;
        Closet();
        iBlake.SendMessage("OnTriggerEnter", player);
        Assert.Equal(1, FileBasedPrefs.GetInt("iBlakeFirstTime"));
        Assert.Equal(language + " 1", subtitle.text);
        Host.Seconds(4.9f);
        Assert.False(Shown(Box).open);
        Host.Seconds(0.2f);
        Assert.Equal((title, text, true), Shown(Box));
        Assert.Equal(new[] { "First Visit" }, voice.played.Select(c => c.name));

        iBlake.SendMessage("OnTriggerEnter", player);
        iBlake.SendMessage("OnTriggerEnter", player);
        Assert.Equal(2, voice.played.Count);
        Assert.StartsWith("Quip", voice.clip.name);
    }

    /// <summary>
    /// With final_iblake_call set, the companion plays nothing and the first-visit flag stays 0.
    /// </summary>
    [Fact]
    public void OnceTheCompanionIsGoneHeSaysNothing()
    {
        FileBasedPrefs.SetInt("final_iblake_call", 1);
        Closet();
        iBlake.SendMessage("OnTriggerEnter", player);
        Assert.Empty(voice.played);
        Assert.Equal(0, FileBasedPrefs.GetInt("iBlakeFirstTime"));
    }
}
