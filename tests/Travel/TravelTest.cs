// What the story scenes hold for the player: the managers, the rig with the motor,
// controller and camera, the "PlayerCanvas" with the pause controller and the HUD, and the popup.
using System.Collections.Generic;
using System.Linq;
using KinematicCharacterController;
using KinematicCharacterController.Examples;
using Michsky.UI.ModernUIPack;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Base for the scene tests. It keeps the progress manager, popup, player Body, camera, pause
/// controller and HUD that Player() builds, and offers small builders for objects, sounds,
/// particles and subtitles. The fields stay null until Player() assigns them.
/// </summary>
public abstract class TravelTest : GameTest
{
    protected TravelTest(string scene) : base(scene) { }

    protected progressManager Progress;
    protected NotificationManager Note;
    protected GameObject Body, Cam;
    protected pauseControllerScript Pause;
    protected playerHudScript Hud;

    protected static string Active => SceneManager.GetActiveScene().name;

    /// <summary>
    /// GameObject.Find sees only active objects, so anything made with Hidden, or deactivated
    /// later, counts as absent.
    /// </summary>
    protected static bool Exists(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// With worldPositionStays false, the child keeps an identity local transform and so sits at
    /// its parent's position. Passing false creates it hidden.
    /// </summary>
    protected static GameObject Child(GameObject parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    protected static T With<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    // A source that plays only when told, with a clip of the given length.
    protected static AudioSource Sound(GameObject go, float seconds = 60f)
    {
        var s = go.AddComponent<AudioSource>();
        s.playOnAwake = false;
        // The clip has seconds × 1000 samples at 1000 Hz, so it lasts exactly that long: the 60 s
        // default is 60000 mono samples.
        s.clip = AudioClip.Create(go.name, (int)(seconds * 1000), 1, 1000, false);
        return s;
    }

    protected static AudioSource Sound(string name, float seconds = 60f) => Sound(new GameObject(name), seconds);

    protected static bool Played(AudioSource s) => s.played.Count > 0;

    // Particles that play only when told.
    protected static ParticleSystem Particles(string name)
    {
        var p = With<ParticleSystem>(name);
        p.Stop();
        return p;
    }

    protected static GameObject Hidden(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    // The subtitle player with cards "Line 0", "Line 1"... in the language in use, subtitles on.
    protected static TextMeshProUGUI Subtitles(int cards = 3)
    {
        // Subtitles are switched on in FileBasedPrefs before building. The cards go to the member
        // named after progressManager.instance.language with spaces turned into underscores, for
        // example "subtitleCards_English". That instance must exist first, so call Player or
        // Managers before this. Each card has one 5 s line.
        FileBasedPrefs.SetInt("Subtitles", 1);
        TextMeshProUGUI text = null;
        Build("Subtitles", go =>
        {
            var system = go.AddComponent<screenspaceSubtitleSystem>();
            system.subtitleText = text = go.AddComponent<TextMeshProUGUI>();
            Set(system, "subtitleCards_" + progressManager.instance.language.Replace(' ', '_'), Enumerable.Range(0, cards).Select(i =>
            {
                var card = ScriptableObject.CreateInstance<subtitleScript>();
                card.lines = new List<string> { "Line " + i };
                card.timingSeconds = new List<float> { 5f };
                return card;
            }).ToArray());
        });
        return text;
    }

    // The player, as the story scenes hold it, in the given language.
    protected void Player(string language = "English")
    {
        // The language is written both to FileBasedPrefs and to the manager. Health and energy are
        // 7, matching the seven icons Icons builds for each HUD bar.
        FileBasedPrefs.SetString("language", language);
        Progress = Managers();
        Progress.language = language;
        Progress.health = 7;
        Progress.energy = 7;
        Note = Popup();
        HudObjects();
        Build("Player", rig =>
        {
            rig.AddComponent<ExamplePlayer>();
            rig.AddComponent<playerFunctionHelper>().hudSFX = rig.AddComponent<AudioSource>();
            // Body, the "Main Character" child, carries the motor, controller, capsule and
            // Rigidbody, and PlayerCollider reads its collider. The camera below it is tagged
            // MainCamera and holds the AudioListener. newPlayerInteraction is added disabled.
            Body = Child(rig, "Main Character");
            Body.AddComponent<KinematicCharacterMotor>();
            Body.AddComponent<ExampleCharacterController>();
            Body.AddComponent<CapsuleCollider>();
            Body.AddComponent<Rigidbody>();
            var steps = Body.AddComponent<playerFootstepScript>();
            Set(steps, "fallingWind", Body.AddComponent<AudioSource>());
            Set(steps, "footstepSource", Body.AddComponent<AudioSource>());
            Cam = Child(Body, "Camera");
            Cam.tag = "MainCamera";
            Cam.AddComponent<Camera>();
            Cam.AddComponent<ExampleCharacterCamera>();
            Cam.AddComponent<AudioListener>();
            Cam.AddComponent<PSXEffects>();
            Cam.AddComponent<newPlayerInteraction>().enabled = false;
            GameObject floor = Child(rig, "Floor");
            // The floor is a 1-unit-thick box centred at y -0.75, so its top is at y -0.25, just
            // under Body at the origin.
            floor.transform.position = new Vector3(0f, -0.75f, 0f);
            floor.AddComponent<BoxCollider>().size = new Vector3(1000f, 1f, 1000f);
        });
        Build("PlayerCanvas", canvas =>
        {
            canvas.AddComponent<Canvas>();
            Pause = canvas.AddComponent<pauseControllerScript>();
            Pause.enabled = false;
            Hud = Child(canvas, "Player HUD").AddComponent<playerHudScript>();
            Set(Hud, "mixer", Resources.Load<UnityEngine.Audio.AudioMixer>("Mixer"));
            Hud.healthIcons = Icons(Hud.transform);
            Hud.energyIcons = Icons(Hud.transform);
            Hud.backPackIcon = new GameObject("Backpack Icon");
            foreach (string f in new[] { "healthAnim", "energyAnim" }) Set(Hud, f, Hud.gameObject.AddComponent<Animator>());
            foreach (string f in new[] { "lowHealth", "lowEnergy", "moneyGained", "moneyLost" }) Set(Hud, f, Hud.gameObject.AddComponent<AudioSource>());
        });
        // Set once the canvas exists, so tests start from true and can expect doors and triggers
        // to turn it false.
        Pause.canPause = true;
    }

    static Image[] Icons(Transform hud)
    {
        // Seven icons per bar, each with an Image and an Animator, parented to the HUD without
        // keeping world position.
        var icons = new Image[7];
        for (int i = 0; i < 7; i++)
        {
            icons[i] = new GameObject("Icon").AddComponent<Image>();
            icons[i].transform.SetParent(hud, false);
            icons[i].gameObject.AddComponent<Animator>();
        }
        return icons;
    }

    protected Collider PlayerCollider => Body.GetComponent<Collider>();

    /// <summary>
    /// Calls OnTriggerEnter through SendMessage instead of physics. Every component on the trigger
    /// object that has the method gets the collider immediately, in the same frame. With Unity's
    /// default options, a missing receiver logs an error.
    /// </summary>
    protected void Enter(Component trigger) => Enter(trigger.gameObject, PlayerCollider);

    protected static void Enter(GameObject trigger, Collider other) => trigger.SendMessage("OnTriggerEnter", other);
}
