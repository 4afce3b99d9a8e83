/*
 * Plays a stereo through its four buttons and through CDs thrown at it, checking which clip both
 * tagged speakers play and when. The constructor builds two root speakers tagged Speaker and the
 * stereo with its insert path and CD spawn point, but runs no frame, so each test first sets prefs
 * or steps. Insert simulates a CD hitting the stereo and waits out the 2.1 s insertion;
 * ThreeSongCd holds songs of 60, 30 and 40 s, so track ends fall at known times.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The apartment stereo and the CDs.
public class StereoTests : MediaTest
{
    stereoSystemScript stereo;
    AudioSource[] speakers;

    public StereoTests()
    {
        speakers = new[] { 0, 1 }.Select(i =>
        {
            AudioSource s = Source("Speaker " + i);
            s.tag = "Speaker";
            return s;
        }).ToArray();
        Build("Stereo", go =>
        {
            stereo = go.AddComponent<stereoSystemScript>();
            Source(go);
            Set(stereo, "stereoSounds", new[] { Clip("Click", 0.2f), Clip("Clunk", 0.5f) });
            Set(stereo, "insertPoints", new[] { Child(go, "Slot", new Vector3(0, 1, 0)), Child(go, "Inside", Vector3.zero), Child(go, "Out", new Vector3(0, 1, 1)) });
            Set(stereo, "cdSpawn", Child(go, "CD Spawn", new Vector3(1, 1, 0)));
            Button<stereoPlayButton>(go);
            Button<stereoStopButton>(go);
            Button<stereoSkipButton>(go);
            Button<stereoBackButton>(go);
        });
    }

    static void Press<T>() where T : IInteractive => ((IInteractive)Object.FindObjectOfType(typeof(T))).Interact();

    static GameObject Cd(musicAlbum album)
    {
        var cd = new GameObject("CD");
        cd.AddComponent<musicAlbumScript>().album = album;
        cd.AddComponent<Rigidbody>();
        cd.AddComponent<BoxCollider>();
        return cd;
    }

    void Insert(GameObject cd)
    {
        Host.Collide(stereo.gameObject, cd.GetComponent<Collider>(), Vector3.zero, Vector3.down);
        Host.Seconds(2.1f);
    }

    static GameObject ThreeSongCd() => Cd(JukeboxTests.Album("Barnyard", ("One", 60f), ("Two", 30f), ("Three", 40f)));

    /// <summary>
    /// Every speaker must be playing that clip, so a single silent or lagging speaker fails the
    /// check.
    /// </summary>
    bool Playing(string song) => speakers.All(s => s.isPlaying && s.clip.name == song);

    [Fact]
    public void OwnedCdsComeOutAndOneDroppedInPlaysOnEverySpeakerUntilEjected()
    {
        // Set before the first frame, so the stereo's startup sees cd3 as owned and spawns it at
        // the CD spawn point.
        FileBasedPrefs.SetInt("cd3", 1);
        Host.Seconds(2.1f);
        Assert.Equal(1, Count("cd3(Clone)"));
        Assert.Equal(new Vector3(1, 1, 0), GameObject.Find("cd3(Clone)").transform.position);
        Assert.Equal(0, Count("cd2(Clone)"));

        GameObject cd = ThreeSongCd();
        Insert(cd);
        Assert.False(cd.activeSelf);
        Assert.True(Playing("One"));

        // Interacting with the stereo ejects the disc: the speakers stop at once, and after 2.1 s
        // the CD is back as a loose physical object.
        stereo.Interact();
        Assert.All(speakers, s => Assert.False(s.isPlaying));
        Host.Seconds(2.1f);
        Assert.True(cd.activeSelf);
        Assert.False(cd.GetComponent<Rigidbody>().isKinematic);
        Assert.NotNull(cd.GetComponent<BoxCollider>());
        Assert.Empty(stereo.songs);
    }

    [Fact]
    public void TheButtonsPauseResumeSkipAndGoBackAndTheAlbumLoops()
    {
        Host.Step();
        Insert(ThreeSongCd());
        Press<stereoStopButton>();
        Host.Seconds(1f);
        Assert.All(speakers, s => Assert.False(s.isPlaying));
        Press<stereoPlayButton>();
        Assert.True(Playing("One"));
        Press<stereoSkipButton>();
        Press<stereoSkipButton>();
        Assert.True(Playing("Three"));
        // Three lasts 40 s, so at 40.1 s the album wraps round to One.
        Host.Seconds(40.1f);
        Assert.True(Playing("One"));
        Press<stereoBackButton>();
        Assert.True(Playing("Three"));
        // Three seconds into a song, Back restarts it at 0 instead of stepping to the previous
        // track.
        Host.Seconds(3f);
        Press<stereoBackButton>();
        Assert.True(Playing("Three"));
        Assert.Equal(0f, stereo.currentSongTime);
    }

    [Fact]
    public void AfterAPauseTheNextTrackStartsWhenTheResumedOneEnds()
    {
        Host.Step();
        Insert(ThreeSongCd());
        Host.Seconds(20f);
        Press<stereoStopButton>();
        Host.Seconds(5f);
        Press<stereoPlayButton>();
        // 20 s before the pause plus 40.1 s after it make 60.1 s of One, so the 5 s pause does not
        // count toward the song's end.
        Host.Seconds(40.1f);
        Assert.True(Playing("Two"));
    }

    [Fact]
    public void OnlyOneCdGoesInAndOtherThingsBounceOff()
    {
        Host.Step();
        var box = new GameObject("Box").AddComponent<BoxCollider>();
        // A plain box is not a CD, so the stereo takes no album.
        Host.Collide(stereo.gameObject, box, Vector3.zero, Vector3.down);
        Assert.False(stereo.hasAlbum);
        Insert(ThreeSongCd());
        GameObject second = Cd(JukeboxTests.Album("Other", ("Four", 10f)));
        Insert(second);
        Assert.True(second.activeSelf);
        Assert.True(Playing("One"));
    }
}
