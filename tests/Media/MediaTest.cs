// What the scenes of the shop, arcade, music, screen and phone jobs share: the managers,
// the popup, the player, the HUD and the subtitle bar, built as the scenes hold them.
using System.Collections.Generic;
using System.Linq;
using KinematicCharacterController;
using KinematicCharacterController.Examples;
using Michsky.UI.ModernUIPack;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.StandIn;
using Xunit;

public abstract class MediaTest : GameTest
{
    protected readonly progressManager Progress;
    protected readonly NotificationManager Box;

    protected MediaTest() : base("City")
    {
        Random.InitState(14);
        FileBasedPrefs.SetInt("Subtitles", 0);
        Progress = Managers();
        Progress.language = "English";
        Progress.health = Progress.energy = 7;
        Box = Popup();
    }

    // Every job here runs without an exception in any script.
    public override void Dispose()
    {
        string[] exceptions = Host.Exceptions.ToArray();
        base.Dispose();
        Assert.True(exceptions.Length == 0, string.Join("\n", exceptions));
    }

    protected static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 100), 1, 100, false);

    // A source as the scene sets it up: its own clip, not playing on awake.
    protected static AudioSource Source(GameObject go, float seconds = 1f)
    {
        var s = go.AddComponent<AudioSource>();
        s.playOnAwake = false;
        s.clip = Clip(go.name, seconds);
        return s;
    }

    protected static AudioSource Source(string name, Transform parent = null, float seconds = 1f)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        return Source(go, seconds);
    }

    protected static bool Played(AudioSource s, string clip = null) => s.played.Any(c => clip == null || c.name == clip);

    // A button of a machine: a child with its click sound and its script.
    protected static T Button<T>(GameObject machine) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        go.transform.SetParent(machine.transform, false);
        Source(go);
        return go.AddComponent<T>();
    }

    protected static GameObject Child(GameObject parent, string name, Vector3 position = default)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.transform.position = position;
        return go;
    }

    protected static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name);

    // The player: "Main Character" with its motor under the player root, its "Camera" below.
    protected static Collider Player()
    {
        Collider body = null;
        Build("Player", go =>
        {
            go.tag = "Player";
            go.AddComponent<ExamplePlayer>();
            go.AddComponent<playerFunctionHelper>().hudSFX = Source(go);
            GameObject character = Child(go, "Main Character");
            character.AddComponent<KinematicCharacterMotor>();
            character.AddComponent<ExampleCharacterController>();
            character.AddComponent<playerFootstepScript>().enabled = false;
            body = character.AddComponent<CapsuleCollider>();
            GameObject cam = Child(character, "Camera", new Vector3(0, 1.6f, 0));
            cam.AddComponent<ExampleCharacterCamera>();
            cam.AddComponent<newPlayerInteraction>().enabled = false;
        });
        return body;
    }

    // The HUD on the player's canvas, with the labels, icons and sounds its Start looks up.
    protected static playerHudScript Hud()
    {
        HudObjects();
        playerHudScript hud = null;
        Build("PlayerCanvas", go =>
        {
            go.AddComponent<pauseControllerScript>().enabled = false;
            hud = go.AddComponent<playerHudScript>();
            Set(hud, "mixer", new AudioMixer());
            hud.healthIcons = Icons(go);
            hud.energyIcons = Icons(go);
            foreach (string f in new[] { "healthAnim", "energyAnim" }) Set(hud, f, Child(go, f).AddComponent<Animator>());
            foreach (string f in new[] { "lowHealth", "lowEnergy", "moneyLost", "moneyGained" }) Set(hud, f, Source(f, go.transform));
            hud.backPackIcon = Child(go, "Backpack Icon");
            hud.backpackTrueIcon = hud.backPackIcon.AddComponent<Image>();
        });
        return hud;
    }

    static Image[] Icons(GameObject canvas) => Enumerable.Range(0, 7).Select(i =>
    {
        GameObject icon = Child(canvas, "Icon " + i);
        icon.AddComponent<Animator>();
        return icon.AddComponent<Image>();
    }).ToArray();

    protected static string Money => GameObject.Find("Money Text").GetComponent<TMPro.TextMeshProUGUI>().text;

    // The subtitle bar and its cards: card i of each language reads "<language> <i>".
    protected static TMPro.TextMeshProUGUI Subtitles()
    {
        TMPro.TextMeshProUGUI text = Label("Subtitle Text");
        Build("Subtitle System", go =>
        {
            var system = go.AddComponent<screenspaceSubtitleSystem>();
            system.subtitleText = text;
            system.subtitleCards_English = Cards("English", 4);
            system.subtitleCards_Spanish = Cards("Spanish", 4);
        });
        return text;
    }

    protected static subtitleScript[] Cards(string language, int count)
        => Enumerable.Range(0, count).Select(i => Card(language + " " + i)).ToArray();

    protected static subtitleScript Card(string line, float seconds = 2f)
    {
        var card = ScriptableObject.CreateInstance<subtitleScript>();
        card.lines = new List<string> { line };
        card.timingSeconds = new List<float> { seconds };
        return card;
    }
}
