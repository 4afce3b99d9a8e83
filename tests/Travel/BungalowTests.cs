/*
 * Runs the bungalow scene's timed sequences. Bungalow builds the scene manager, the nuke and the
 * phone with their references set, then takes one step. Each test then advances simulated time and
 * checks state just before and just after each expected moment. Without the Sewers pref the
 * manager plays the holiday opening and the nuke on its own clock. With Sewers set, the later era
 * shows, and the phone's two answered calls bring the weeks-later change and then the nuke.
 */
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.Video;
using Xunit;

// The bungalow, its phone calls and the nuke.
public class BungalowTests : TravelTest
{
    public BungalowTests() : base("Bungalow") { }

    GameObject beginning, years, decades, weeks, clutter, video, blocker, startPos;
    AudioSource[] fadeIns;
    AudioSource ring, call, whatsGoingOn;
    AudioClip secondCall;
    VideoClip nukeClip;
    ParticleSystem[] nukeParts;
    AudioSource alarm;
    Animator sky;
    vacationPhoneScript phone;

    void Bungalow()
    {
        Player();
        startPos = new GameObject("Start Pos");
        startPos.transform.position = new Vector3(3f, 0f, 4f);
        new GameObject("HotelDoor");
        blocker = new GameObject("Door Blocker");
        (beginning, years, decades) = (Hidden("Beginning"), Hidden("Years Later"), new GameObject("Decades Later"));
        (weeks, clutter) = (Hidden("Weeks Later"), Hidden("Clutter"));
        video = Hidden("TV Video");
        video.AddComponent<VideoPlayer>();
        fadeIns = new[] { Sound("Waves"), Sound("Birds") };
        // Both sources get 0.5 up front, and the first test expects 0 after the first step and 0.5
        // again by 14.1 s, so the fade climbs back to this authored level rather than to 1.
        foreach (var s in fadeIns) s.volume = 0.5f;
        nukeClip = new VideoClip();
        Build("Nuke", g =>
        {
            var nuke = g.AddComponent<nukeScript>();
            sky = g.AddComponent<Animator>();
            Set(nuke, "nukeParts", nukeParts = Enumerable.Range(0, 5).Select(i => Particles("Nuke Part " + i)).ToArray());
            Set(nuke, "alarms", new[] { alarm = Sound("Alarm") });
            Set(nuke, "doorBlocker", blocker);
        });
        Build("Bungalow Manager", g =>
        {
            var m = g.AddComponent<bungalowSceneManager>();
            Set(m, "fadeInSources", fadeIns);
            Set(m, "motor", Body.GetComponent<KinematicCharacterController.KinematicCharacterMotor>());
            Set(m, "weeksLater", weeks);
            Set(m, "bungalowClutter", clutter);
            Set(m, "whatsGoingOn", whatsGoingOn = Sound("What's Going On"));
            Set(m, "whiteFadeIn", new GameObject("White Fade In"));
            Set(m, "video", video);
            Set(m, "nukeClip", nukeClip);
            Set(m, "beginning", beginning);
            Set(m, "yearsLater", years);
            Set(m, "decadesLater", decades);
        });
        Build("Phone", g =>
        {
            phone = g.AddComponent<vacationPhoneScript>();
            Set(phone, "ring", ring = Sound("Ring"));
            Set(phone, "phonecall", call = Sound("Call"));
            // With 60000 samples on one channel at 1000 Hz, the second call lasts 60 seconds, and
            // the nuke is expected about 35 seconds in, well before the clip would end.
            Set(phone, "secondCall", secondCall = AudioClip.Create("Second Call", 60000, 1, 1000, false));
        });
        Host.Step();
    }

    [Fact]
    public void TheHolidayFadesInShowsTheNewsAndTheNukeFallsAtFortyFourSeconds()
    {
        Bungalow();
        Assert.Equal(startPos.transform.position, Body.transform.position);
        Assert.Equal((true, false, false), (beginning.activeSelf, years.activeSelf, decades.activeSelf));
        Assert.Equal(0f, fadeIns[0].volume);
        Host.Seconds(6f);
        Assert.InRange(fadeIns[1].volume, 0.3f, 0.45f);

        Host.Seconds(8.1f);
        Assert.Equal(0.5f, fadeIns[1].volume, 2);
        Assert.True(video.activeSelf);
        Host.Seconds(30f);
        Assert.Contains("Nuke", sky.firedTriggers);
        Assert.False(video.activeSelf);
        Host.Seconds(2f);
        Assert.True(video.activeSelf);
        Assert.Same(nukeClip, video.GetComponent<VideoPlayer>().clip);
        // The nuke parts start in stages: part 0 with the door blocker raised by 49.1 s, parts 1
        // and 3 with the blocker dropped by 50.6 s, and parts 2 and 4 by 53.1 s. The alarm and the
        // achievement follow only by 61.1 s.
        Host.Seconds(3f);
        Assert.True(nukeParts[0].isPlaying);
        Assert.True(blocker.activeSelf);
        Host.Seconds(1.5f);
        Assert.True(nukeParts[1].isPlaying && nukeParts[3].isPlaying);
        Assert.False(blocker.activeSelf);
        Host.Seconds(2.5f);
        Assert.True(nukeParts[2].isPlaying && nukeParts[4].isPlaying);
        Assert.False(alarm.isPlaying);
        Host.Seconds(8f);
        Assert.True(alarm.isPlaying);
        Assert.Contains("ACH_Nuke", SteamUserStats.achieved);
        NoErrors();
    }

    [Fact]
    public void AfterTheSewersTheTwoCallsBringWeeksLaterThenTheNuke()
    {
        FileBasedPrefs.SetInt("Sewers", 1);
        Bungalow();
        // With Sewers set, the hotel door, its blocker and the white fade are gone, and the player
        // is not left at the start position as in the first test.
        Assert.False(Exists("HotelDoor") || Exists("Door Blocker") || Exists("White Fade In"));
        Assert.Equal((false, false, true), (beginning.activeSelf, years.activeSelf, decades.activeSelf));
        Assert.NotEqual(startPos.transform.position, Body.transform.position);

        phone.StartRinging();
        Assert.True(ring.isPlaying);
        phone.Interact();
        Assert.True(call.isPlaying && !ring.isPlaying);
        // Answering stops the ring and starts the first call, and weeks later, the clutter and the
        // years-later era all appear between 14.2 and 14.4 s after it.
        Host.Seconds(14.2f);
        Assert.False(weeks.activeSelf);
        Host.Seconds(0.2f);
        Assert.True(weeks.activeSelf && clutter.activeSelf && years.activeSelf);
        Assert.False(decades.activeSelf);
        Host.Seconds(2.2f);
        Assert.Contains("SkyChange", sky.firedTriggers);
        // At 16.6 s, with the first call's sequence still running, interacting opens no note,
        // whereas the idle phone in the theory below shows one.
        phone.Interact();
        Assert.False(Shown(Note).open);
        // The phone rings again by 31.6 s without StartRinging being called a second time.
        Host.Seconds(15f);
        Assert.True(ring.isPlaying && phone.ringing);

        phone.Interact();
        // The second answer reuses the same call source with secondCall as its clip, and the Nuke
        // trigger lands between 34.9 and 35.1 s later.
        Assert.Same(secondCall, call.clip);
        Assert.True(call.isPlaying);
        Host.Seconds(34.9f);
        Assert.DoesNotContain("Nuke", sky.firedTriggers);
        Host.Seconds(0.2f);
        Assert.Contains("Nuke", sky.firedTriggers);
        Host.Seconds(7f);
        Assert.True(whatsGoingOn.isPlaying);
        NoErrors();
    }

    [Theory]
    [InlineData("English", "Telephone", "It's not ringing")]
    [InlineData("Polish", "Telefon", "Nie dzwoni.")]
    public void ThePhoneThatIsNotRingingSaysSo(string language, string title, string text)
    {
        FileBasedPrefs.SetInt("Sewers", 1);
        Bungalow();
        // Language is set after building, so the note text follows the language current when
        // Interact runs.
        Progress.language = language;
        phone.Interact();
        Assert.Equal((title, text, true), Shown(Note));
        Assert.False(call.isPlaying);
    }
}
