/*
 * The tests build one jukebox with two albums, text labels, a CD and its hook, a speaker and seven
 * buttons, then press buttons and advance host time while checking the labels and the speaker.
 * Selecting an album shows a loading line and fires the Switch trigger. Playback starts only once
 * ReadyForNewAlbum is called, which the tests call themselves. Until then, play and skip presses
 * leave the speaker silent. Load chains browsing, selecting and that call.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The restaurant jukebox and its buttons.
public class JukeboxTests : MediaTest
{
    jukeboxSystem jukebox;
    TextMeshProUGUI album, song, clock;
    AudioSource speaker;

    /// <summary>
    /// Clip makes 100 samples per second, so each song's clip lasts the given number of seconds:
    /// Forklift 70 s, Pallets 30 s, Tide 40 s.
    /// </summary>
    internal static musicAlbum Album(string title, params (string name, float seconds)[] songs)
    {
        var a = ScriptableObject.CreateInstance<musicAlbum>();
        a.albumTitle = title;
        a.songTitles = songs.Select(s => s.name).ToArray();
        a.songs = songs.Select(s => Clip(s.name, s.seconds)).ToArray();
        return a;
    }

    public JukeboxTests()
    {
        Build("Jukebox", go =>
        {
            jukebox = go.AddComponent<jukeboxSystem>();
            go.AddComponent<Animator>();
            jukebox.albumsToUnlock = new List<musicAlbum>
            {
                Album("Rock the Warehouse", ("Forklift", 70f), ("Pallets", 30f)),
                Album("Seacoast Row", ("Tide", 40f)),
            };
            Set(jukebox, "albumText", album = Label("Album"));
            Set(jukebox, "songText", song = Label("Song"));
            Set(jukebox, "trackTime", clock = Label("Time"));
            Set(jukebox, "cd", Child(go, "CD"));
            Set(jukebox, "cdHook", Child(go, "CD Hook"));
            Set(jukebox, "restaurantAudio", speaker = go.AddComponent<AudioSource>());
            // The speaker starts silent, so isPlaying only turns true when the jukebox plays.
            speaker.playOnAwake = false;
            Button<jukeboxNextButton>(go);
            Button<jukeboxPreviousButton>(go);
            Button<jukeboxSelectAlbumButton>(go);
            Button<jukeboxPlaySongButton>(go);
            Button<jukeboxStopButtonScript>(go);
            Button<jukeboxNextSongScript>(go);
            Button<jukeboxPreviousTrackButton>(go);
        });
        Host.Step();
    }

    static void Press<T>() where T : IInteractive => ((IInteractive)Object.FindObjectOfType(typeof(T))).Interact();

    /// <summary>
    /// The title must belong to one of the albums, or the loop keeps pressing next without end.
    /// </summary>
    void Load(string albumTitle)
    {
        while (album.text != albumTitle) Press<jukeboxNextButton>();
        Press<jukeboxSelectAlbumButton>();
        jukebox.ReadyForNewAlbum();
    }

    [Fact]
    public void AChosenAlbumPlaysTrackAfterTrackWithItsTimeShown()
    {
        // Before any press, the label already shows the second album. Next wraps around to the
        // first.
        Assert.Equal("Seacoast Row", album.text);
        Press<jukeboxNextButton>();
        Assert.Equal("Rock the Warehouse", album.text);
        Press<jukeboxSelectAlbumButton>();
        Assert.Equal("Please wait, loading album", song.text);
        Assert.Contains("Switch", jukebox.GetComponent<Animator>().firedTriggers);

        jukebox.ReadyForNewAlbum();
        Assert.Equal("Forklift", song.text);
        Assert.True(speaker.isPlaying);
        // At 65.5 s the clock reads 01:05, which is minutes and whole seconds. At 70.5 s
        // Forklift's 70 s are over and Pallets plays. At 101 s Pallets' 30 s are also over and the
        // album starts again at Forklift.
        Host.Seconds(65.5f);
        Assert.Equal("01:05", clock.text);
        Host.Seconds(5f);
        Assert.Equal("Pallets", song.text);
        Assert.Equal("Pallets", speaker.clip.name);
        Host.Seconds(30.5f);
        Assert.Equal("Forklift", song.text);
        Assert.True(speaker.isPlaying);
    }

    [Fact]
    public void TheButtonsStopPlaySkipAndGoBackWrappingAroundTheAlbum()
    {
        Load("Rock the Warehouse");
        Press<jukeboxStopButtonScript>();
        Host.Step();
        Assert.False(speaker.isPlaying);
        Assert.Equal("00:00", clock.text);
        Press<jukeboxPlaySongButton>();
        Assert.True(speaker.isPlaying);
        // From Forklift, next gives Pallets and then wraps to Forklift. Previous from Forklift
        // wraps back to Pallets and keeps the speaker playing.
        Press<jukeboxNextSongScript>();
        Press<jukeboxNextSongScript>();
        Assert.Equal(("Forklift", "Forklift"), (song.text, speaker.clip.name));
        Press<jukeboxPreviousTrackButton>();
        Assert.Equal(("Pallets", "Pallets"), (song.text, speaker.clip.name));
        Assert.True(speaker.isPlaying);
    }

    [Fact]
    public void BrowsingWrapsBackAndIsForgottenWhilePlaybackIsBlockedDuringTheChange()
    {
        // Browsing back from Seacoast Row gives Rock the Warehouse and then wraps back to Seacoast
        // Row.
        Press<jukeboxPreviousButton>();
        Press<jukeboxPreviousButton>();
        Assert.Equal("Seacoast Row", album.text);
        Press<jukeboxSelectAlbumButton>();
        Press<jukeboxPlaySongButton>();
        Press<jukeboxNextSongScript>();
        Assert.False(speaker.isPlaying);
        Assert.Equal("Please wait, loading album", song.text);
        jukebox.ReadyForNewAlbum();
        // This press browses away from the loaded album. Stop then puts the label back on Seacoast
        // Row, and the index stays 1.
        Press<jukeboxNextButton>();
        Press<jukeboxStopButtonScript>();
        Assert.Equal("Seacoast Row", album.text);
        Assert.Equal(1, jukebox.albumIndex);
    }

    [Fact]
    public void TheMusicFadesDownWhenThePlayerLeavesTheRoomAndUpWhenBack()
    {
        Collider player = Player();
        var fade = Child(jukebox.gameObject, "Room").AddComponent<jukeboxAudioFadeScript>();
        Set(fade, "jukeboxSource", speaker);
        fade.maxVol = 0.5f;
        fade.minVol = 0.2f;
        speaker.volume = 0.5f;
        // Ten seconds is enough for the volume to settle at minVol on leaving and at maxVol on
        // return, within the small ranges asserted.
        fade.SendMessage("OnTriggerExit", player);
        Host.Seconds(10f);
        Assert.InRange(speaker.volume, 0.198f, 0.2f);
        fade.SendMessage("OnTriggerEnter", player);
        Host.Seconds(10f);
        Assert.InRange(speaker.volume, 0.5f, 0.502f);
    }
}
