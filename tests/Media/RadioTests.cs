/*
 * Each test builds its own device, including a boombox, a radio button, a bell, a bass guitar, a
 * talking toy, an audio manager or the city events. Each test then presses, interacts or sends
 * trigger messages. Results are read from the clips each AudioSource recorded as played, from
 * fired animator triggers and from the subtitle text. Clip lengths and host time decide which
 * presses a device ignores because its sound is still playing.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Radios, sound buttons, the bass guitar, the talking toy and the sound managers.
public class RadioTests : MediaTest
{
    /// <summary>
    /// Each test builds at most one object of each pressed type, so the first one found is the
    /// right one.
    /// </summary>
    static void Press<T>() where T : IInteractive => ((IInteractive)Object.FindObjectOfType(typeof(T))).Interact();

    [Fact]
    public void TheRadioPlaysAdsWithAtMostOneTalkBitBetweenThemUntilSwitchedOff()
    {
        boomboxScript radio = null;
        AudioSource speaker = null;
        Build("Boombox", go =>
        {
            radio = go.AddComponent<boomboxScript>();
            radio.radioAds = new List<AudioClip> { Clip("Ad A", 3f), Clip("Ad B", 3f) };
            radio.talkshowBits = new List<AudioClip> { Clip("Talk A", 5f), Clip("Talk B", 5f) };
            Set(radio, "radioSoundSource", speaker = Source("Speaker", go.transform));
            Button<boomboxStartbutton>(go);
            Button<boomboxOffButton>(go);
        });
        // The radio stays silent until its start button is pressed.
        Host.Seconds(1f);
        Assert.Empty(speaker.played);
        Press<boomboxStartbutton>();
        Host.Seconds(120f);
        string[] played = speaker.played.Select(c => c.name).ToArray();
        Assert.Contains(played, c => c.StartsWith("Ad"));
        Assert.Contains(played, c => c.StartsWith("Talk"));
        // Each consecutive pair of played clips is checked, so two talk bits never come one after
        // the other.
        Assert.DoesNotContain(played.Zip(played.Skip(1)), p => p.First.StartsWith("Talk") && p.Second.StartsWith("Talk"));

        // After the off button nothing new is recorded for 10 s, and the script's own isPlaying
        // flag is false as well.
        Press<boomboxOffButton>();
        int count = speaker.played.Count;
        Host.Seconds(10f);
        Assert.False(speaker.isPlaying);
        Assert.Equal(count, speaker.played.Count);
        Assert.False(radio.isPlaying);
    }

    [Fact]
    public void ARadioSetOnPlaysFromTheStartButNotWhileTheGameIsPaused()
    {
        AudioSource speaker = null;
        Build("Boombox", go =>
        {
            var radio = go.AddComponent<boomboxScript>();
            radio.radioAds = new List<AudioClip> { Clip("Ad", 3f) };
            radio.talkshowBits = new List<AudioClip> { Clip("Talk", 3f) };
            radio.startOn = true;
            Set(radio, "radioSoundSource", speaker = Source("Speaker", go.transform));
        });
        // startOn alone does not play while timeScale is 0. Once it is back to 1, a single step
        // starts the speaker, and Interact turns it off again.
        Time.timeScale = 0f;
        Host.Seconds(1f);
        Assert.False(speaker.isPlaying);
        Time.timeScale = 1f;
        Host.Step();
        Assert.True(speaker.isPlaying);
        speaker.GetComponentInParent<boomboxScript>().Interact();
        Assert.False(speaker.isPlaying);
    }

    [Fact]
    public void SoundButtonsAndTheBassGuitarPlayWhenPressed()
    {
        AudioSource radioVoice = null, bespoke = null, bass = null;
        Build("Radio Button", go =>
        {
            Source(go);
            go.AddComponent<Animator>();
            var button = go.AddComponent<radioButtonScript>();
            Set(button, "source", radioVoice = Source("Voice", go.transform));
            Set(button, "clips", new[] { Clip("Station", 2f) });
        });
        Build("Bell", go => Set(go.AddComponent<bespokeSoundSource>(), "sound", bespoke = Source(go)));
        Build("Bass Guitar", go => { bass = Source(go, 2f); go.AddComponent<bassGuitar>(); });
        Host.Step();

        // One press plays the button's own click source, fires its Press trigger and plays the
        // station clip on the voice child.
        Press<radioButtonScript>();
        Assert.True(Played(GameObject.Find("Radio Button").GetComponent<AudioSource>()));
        Assert.Contains("Press", GameObject.Find("Radio Button").GetComponent<Animator>().firedTriggers);
        Assert.True(Played(radioVoice, "Station"));

        // The bell plays on every press, so two presses record two plays.
        Press<bespokeSoundSource>();
        Press<bespokeSoundSource>();
        Assert.Equal(2, bespoke.played.Count);

        // The bass clip lasts 2 s. The press at 1 s comes while it still plays and is ignored. The
        // press at 2.1 s plays it again, for two plays in all.
        Press<bassGuitar>();
        Host.Seconds(1f);
        Press<bassGuitar>();
        Host.Seconds(1.1f);
        Press<bassGuitar>();
        Assert.Equal(2, bass.played.Count);
    }

    [Theory]
    [InlineData("English")]
    [InlineData("Spanish")]
    public void TheToyTellsItsQuipsInTurnWithTheirSubtitles(string language)
    {
        Progress.language = language;
        FileBasedPrefs.SetInt("Subtitles", 1);
        TMPro.TextMeshProUGUI subtitle = Subtitles();
        barynyardBudsVoiceScript toy = null;
        Build("Barnyard Buds", go =>
        {
            toy = go.AddComponent<barynyardBudsVoiceScript>();
            toy.source = Source(go);
            Set(toy, "quips", new[] { Clip("Moo", 2f), Clip("Oink", 2f) });
            Set(toy, "english", Cards("English", 2));
            Set(toy, "spanish", Cards("Spanish", 2));
        });
        // The first quip shows card 0 of the language and plays Moo. The press at 1 s is ignored.
        // At 2.1 s Oink plays and the press right after it is ignored. At 4.2 s the list wraps
        // around to Moo, which gives Moo, Oink, Moo.
        toy.Interact();
        Assert.Equal(language + " 0", subtitle.text);
        Assert.True(subtitle.enabled);
        Host.Seconds(1f);
        toy.Interact();
        Assert.Equal(new[] { "Moo" }, toy.source.played.Select(c => c.name));
        Host.Seconds(1.1f);
        toy.Interact();
        toy.Interact();
        Host.Seconds(2.1f);
        toy.Interact();
        Assert.Equal(new[] { "Moo", "Oink", "Moo" }, toy.source.played.Select(c => c.name));
    }

    [Fact]
    public void TheAudioManagerPlaysAClipWhereAskedAndOutlivesTheScene()
    {
        audioManager manager = null;
        AudioSource voice = null;
        Build("Audio Manager", go =>
        {
            manager = go.AddComponent<audioManager>();
            manager.clips = new List<AudioClip> { Clip("Thud", 1f), Clip("Bang", 1f) };
            voice = Source("Voice", go.transform);
        });
        // This is a second object with the same name. After one step only one "Audio Manager"
        // remains, and the first one has moved to the DontDestroyOnLoad scene.
        Build("Audio Manager", go => go.AddComponent<audioManager>());
        // Index 1 picks Bang. The Voice child is moved to the point, given the volume and started.
        manager.PlayAudio(1, new Vector3(3, 0, 4), 0.5f);
        Assert.Equal((new Vector3(3, 0, 4), 0.5f, "Bang"), (voice.transform.position, voice.volume, voice.clip.name));
        Assert.True(voice.isPlaying);
        Host.Step();
        Assert.Equal("DontDestroyOnLoad", manager.gameObject.scene.name);
        Assert.Equal(1, Count("Audio Manager"));
    }

    [Fact]
    public void TheCityPlaysOneOfItsSoundsWhenThePlayerWalksByNowAndThen()
    {
        Collider player = Player();
        AudioSource street = null;
        AudioClip[] sounds = { Clip("Siren", 3f), Clip("Dog", 3f) };
        Build("City Events", go =>
        {
            Set(go.AddComponent<cityEventSystem>(), "sounds", sounds);
            GameObject trigger = Child(go, "Corner");
            street = Source(trigger);
            trigger.AddComponent<cityEventTrigger>();
        });
        Host.Step();
        int entries = 0;
        while (!street.isPlaying && entries++ < 40) street.SendMessage("OnTriggerEnter", player);
        Assert.InRange(entries, 2, 40);
        Assert.Contains(street.clip, sounds);
        // An entry while the sound is still playing adds no second play.
        street.SendMessage("OnTriggerEnter", player);
        Assert.Single(street.played);
    }
}
