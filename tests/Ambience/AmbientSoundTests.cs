/*
 * Builds one scene of ambient-sound scripts, each wired by hand to its own audio sources and
 * clips, and drives them through the host. One step lets the Start-time players begin, then the
 * player collider enters the triggers, then runs of game time pass before volumes, played clips
 * and destroyed objects are checked. All the scripts share one object tree and one player, so the
 * order of the steps matters. The first group of triggers is entered before the ten-second run,
 * while the outdoor trigger and the second cooldown-cue entry come only after it.
 */
using System.Linq;
using Michsky.UI.ModernUIPack;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The ambient sounds. Each script runs a few seconds on the host and plays its sound.
public class AmbientSoundTests : GameTest
{
    public AmbientSoundTests() : base("City") { }

    /// <summary>
    /// Makes a mono 44.1 kHz clip whose sample count is seconds times 44100, so a 0.5 s drip has
    /// 22050 samples and a 20 s band part has 882000.
    /// </summary>
    static AudioClip Clip(string name, float seconds = 1f) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    /// <summary>
    /// Sources are made with playOnAwake off, so any source asserted as playing later was started
    /// by its script, not by being enabled.
    /// </summary>
    static AudioSource Source(GameObject go, float volume = 1f)
    {
        var source = go.AddComponent<AudioSource>();
        source.playOnAwake = false;
        source.volume = volume;
        return source;
    }

    [Fact]
    public void AmbientScriptsPlayTheirSounds()
    {
        Managers();
        var player = new GameObject("Main Character").AddComponent<CapsuleCollider>();
        var chaos = Build("City Chaos", go => go.AddComponent<cityChaosScript>().enabled = false).GetComponent<cityChaosScript>();
        chaos.chaos = true;
        progressManager.instance.defeatCharlie = 1;

        // Indoor and outdoor triggers fade the outdoor ambience between its volumes.
        AudioSource outdoor = null;
        // outdoor starts at 0.5, its maxVol, so the indoor trigger has to bring it down to minVol
        // 0.1 within the ten seconds checked later.
        var ambience = Build("Ambience", go =>
        {
            var script = go.AddComponent<outdoorAmbienceScript>();
            outdoor = Source(go, 0.5f);
            Set(script, "ambience", new[] { outdoor });
            Set(script, "minVol", 0.1f);
            Set(script, "maxVol", 0.5f);
        });
        // Both triggers sit under the ambience object. Indoors is entered with the first group,
        // and outdoors only after the first ten seconds, so the fade back up to 0.5 can be
        // checked.
        var indoors = Build("Indoor", go => go.AddComponent<ambienceIndoorTrigger>(), ambience.transform);
        var outdoors = Build("Outdoor", go => go.AddComponent<ambienceOutdoorTrigger>(), ambience.transform);

        // The toggle raises its source once the player is outside and shows the blocker.
        var blocker = new GameObject("Blocker");
        blocker.SetActive(false);
        AudioSource toggled = null;
        // toggled starts silent and the blocker inactive; after ten seconds the blocker is
        // expected active and the volume above 0.07.
        var toggle = Build("Toggle", go =>
        {
            toggled = Source(go, 0f);
            var script = go.AddComponent<outdoorAmbienceToggle>();
            Set(script, "source", toggled);
            Set(script, "blocker", blocker);
        });

        // The music transition swaps one track's volume for the other's.
        AudioSource first = null, second = null;
        // first starts at maxVolume1, 0.01, and second at zero; after entering the trigger, first
        // should be at or below zero and second at or above 0.01.
        var transition = Build("Transition", go =>
        {
            first = Source(go, 0.01f);
            second = Source(go, 0f);
            var script = go.AddComponent<soundTransitionTrigger>();
            script.maxVolume1 = 0.01f;
            Set(script, "music", new[] { first, second });
        });

        // A one-time cue that removes itself after its clip; a cue with a cooldown.
        var cue = Build("Cue", go =>
        {
            // With canOnlyHappenOnce and kill set, this object is expected destroyed within ten
            // seconds of a single entry, since its clip lasts 1 s.
            Source(go);
            var script = go.AddComponent<talvebex_distantAudioCueTrigger>();
            Set(script, "cues", new[] { Clip("Distant Cue") });
            script.canOnlyHappenOnce = true;
            script.kill = true;
        });
        var cooldownCue = Build("Cooldown Cue", go =>
        {
            Source(go);
            var script = go.AddComponent<talvebex_distantAudioCueTriggerWithCooldown>();
            Set(script, "cues", new[] { Clip("Cooldown Cue") });
            // The 2 s cooldown is far shorter than the gap between this cue's two entries, so both
            // entries are expected to play it.
            script.cooldownTimer = 2f;
        });

        // Sources that play from Start or on their own loop.
        AudioSource Player(string name, System.Action<GameObject, AudioSource> fill) { AudioSource s = null; Build(name, go => { s = Source(go); fill(go, s); }); return s; }
        var array = Player("Array", (go, s) => Set(go.AddComponent<talvebex_EnvironmentalAmbienceArray>(), "Sounds", new[] { Clip("Wind") }));
        var laugh = Player("Laugh", (go, s) => { s.clip = Clip("Laugh"); Set(go.AddComponent<happyLaughTrigger>(), "laugh", s); });
        var drips = Player("Drips", (go, s) => Set(go.AddComponent<waterDropSoundsScript>(), "dripSounds", new[] { Clip("Drip", 0.5f) }));
        var voices = Player("Voices", (go, s) => Set(go.AddComponent<weirdCustomerVoices>(), "voices", new[] { Clip("Voice") }));
        // The ignoring source is started by its script, which is also expected to set
        // ignoreListenerPause.
        var ignoring = Player("Ignoring", (go, s) => { s.clip = Clip("Menu Music", 30f); go.AddComponent<ignoreAudioListener>(); });
        var city = Player("City Sounds", (go, s) => Set(go.AddComponent<cityAmbienceScript>(), "clips", new[] { Clip("Traffic") }));
        var toes = Player("Toes", (go, s) => { var t = go.AddComponent<toeTalkScript>(); Set(t, "talkSource", s); Set(t, "clips", new[] { Clip("Toe Talk") }); });
        var attention = Player("Attention", (go, s) => { s.clip = Clip("Crowd"); Set(go.AddComponent<attentionScript>(), "source", s); });
        AudioSource drum = null, piano = null, bass = null;
        Build("Band", go =>
        {
            drum = Source(go); piano = Source(go); bass = Source(go);
            var band = go.AddComponent<bandSystemScript>();
            Set(band, "drumSource", drum); Set(band, "pianoSource", piano); Set(band, "bassSource", bass);
            // Each of the six part lists gets one 20 s clip, so over the 40 s run at least two
            // parts pass through the drum source, as drum.played checks.
            foreach (var part in new[] { "drumParts", "pianoParts", "bassParts", "rockDrums", "rockPiano", "rockBass" })
                Set(band, part, new[] { Clip(part, 20f) });
        });
        var explosion = new GameObject("Explosion Spot");
        // The spot sits at x 50 and starts inactive; after the run it is expected active, with the
        // explosion source moved onto it.
        explosion.transform.position = new Vector3(50, 0, 0);
        explosion.SetActive(false);
        var boom = Player("Explosions", (go, s) =>
        {
            var system = go.AddComponent<distantExplosionSystem>();
            Set(system, "explosionSource", s);
            Set(system, "explosionSounds", new[] { Clip("Boom") });
            Set(system, "explosions", new[] { explosion });
        });
        var cityEvents = Build("City Events", go => Set(go.AddComponent<cityEventSystem>(), "sounds", new[] { Clip("Siren") }));
        AudioSource cityEventSource = null;
        // The event trigger is a child of the object holding the siren list and has its own
        // source.
        var cityEvent = Build("City Event", go => { go.AddComponent<cityEventTrigger>(); cityEventSource = Source(go); }, cityEvents.transform);

        // The hint trigger tells the player its line.
        var popup = Popup();
        // The line is read back from the popup with Shown at the end.
        var hint = Build("Hint", go => Set(go.AddComponent<dialogueTrigger>(), "dialogue", "Something smells off."));

        // One step runs Start on every script, so the Start-time players are checked right after
        // it.
        Host.Step();
        Assert.True(array.isPlaying && laugh.isPlaying && voices.isPlaying && ignoring.isPlaying && city.isPlaying && toes.isPlaying && attention.isPlaying);
        Assert.True(drum.isPlaying && piano.isPlaying && bass.isPlaying);
        Assert.True(ignoring.ignoreListenerPause);

        foreach (var trigger in new[] { indoors, toggle, transition, cue, cooldownCue, hint })
            trigger.SendMessage("OnTriggerEnter", player);
        // Seeding Random makes the trigger's random outcome the same on every run. Up to 20
        // entries are tried until its source plays, and the siren is the only clip it can pick.
        Random.InitState(3);
        for (int i = 0; i < 20 && !cityEventSource.isPlaying; i++) cityEvent.SendMessage("OnTriggerEnter", player);
        Assert.Equal("Siren", cityEventSource.clip.name);

        // Ten seconds of game time is long enough for the fades, the one-time cue's 1 s clip and
        // at least one 0.5 s drip.
        Host.Seconds(10f);
        Assert.Equal(0.1f, outdoor.volume, 2);
        Assert.True(blocker.activeSelf && toggled.volume > 0.07f);
        Assert.True(first.volume <= 0f && second.volume >= 0.01f);
        // The comparison holds once the object is destroyed, through Unity's overloaded equality
        // for destroyed objects.
        Assert.True(cue == null);
        Assert.Equal("Drip", drips.clip.name);
        Assert.Contains(drips.clip, drips.played);
        Assert.True(toes.isPlaying);

        outdoors.SendMessage("OnTriggerEnter", player);
        cooldownCue.SendMessage("OnTriggerEnter", player);
        Host.Seconds(30f);
        Assert.Equal(0.5f, outdoor.volume, 2);
        // Two starts are counted: the entry before the ten-second run and the one just made, 40 s
        // apart.
        Assert.Equal(2, cooldownCue.GetComponent<AudioSource>().played.Count);
        Assert.True(explosion.activeSelf);
        // boom is the explosions source, expected to be moved onto the spot's position.
        Assert.Equal(new Vector3(50, 0, 0), boom.transform.position);
        Assert.True(drum.played.Count >= 2);
        Assert.Equal("Something smells off.", Shown(popup).description);
        NoErrors();
    }
}
