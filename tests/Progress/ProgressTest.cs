/*
 * Base class that builds the gameplay scene the progress tests need. Scene creates the managers,
 * the player rig with its HUD and the popup, and only then calls LoadData, so the saved progress
 * is read once everything it applies to exists. Reload resets the host to a named scene and runs
 * Scene again to play a later run. The other helpers make audio clips of a given length, look up
 * the player's collider and the objective text, and send OnTriggerEnter to a trigger.
 */
using System.Linq;
using KinematicCharacterController;
using KinematicCharacterController.Examples;
using Michsky.UI.ModernUIPack;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.StandIn;
using UnityEngine.UI;

// What the gameplay scenes hold around the player for saving, progress and the HUD.
public abstract class ProgressTest : GameTest
{
    /// <summary>
    /// Subclasses run in City unless they pass another scene name.
    /// </summary>
    protected ProgressTest(string scene = "City") : base(scene) { }

    /// <summary>
    /// Set by Scene; a test that never calls Scene leaves it null.
    /// </summary>
    protected NotificationManager popup;

    // The scene these tests play in: the managers with the save read, the player and the popup.
    protected progressManager Scene()
    {
        progressManager progress = Managers();
        Player();
        popup = Popup();
        // LoadData runs last, so the values read from the save can reach the player and the HUD
        // built above.
        progress.LoadData();
        return progress;
    }

    // A later run: the save is read again and the scene is built afresh.
    protected void Reload(string scene)
    {
        Host.Reset(scene);
        Scene();
    }

    /// <summary>
    /// Clips are one channel at 1000 Hz, so seconds * 1000 samples lasts that many seconds: Clip(5)
    /// is 5000 samples, or 5 s. The cast truncates, so 0.0005 s gives 0 samples.
    /// </summary>
    protected static AudioClip Clip(float seconds = 1f) => AudioClip.Create("clip", (int)(seconds * 1000), 1, 1000, false);

    // The player rig: "Player" with the helper, "Main Character" with the motor and its collider,
    // "Camera" with the interaction script, and the HUD on "PlayerCanvas".
    protected static GameObject Player()
    {
        GameObject root = Build("Player", go =>
        {
            go.AddComponent<ExamplePlayer>();
            go.AddComponent<playerFunctionHelper>().hudSFX = go.AddComponent<AudioSource>();
        });
        Build("Main Character", go =>
        {
            go.AddComponent<KinematicCharacterMotor>();
            go.AddComponent<ExampleCharacterController>();
            go.AddComponent<CapsuleCollider>();
            var steps = go.AddComponent<playerFootstepScript>();
            // The footstep script is disabled but still has both of its sources assigned.
            steps.enabled = false;
            Set(steps, "fallingWind", go.AddComponent<AudioSource>());
            Set(steps, "footstepSource", go.AddComponent<AudioSource>());
        }, root.transform);
        Build("Camera", go =>
        {
            go.AddComponent<ExampleCharacterCamera>();
            go.AddComponent<AudioListener>();
            go.AddComponent<newPlayerInteraction>().enabled = false;
        }, root.transform);
        // Equip Position is parented under Player with no component on it.
        new GameObject("Equip Position").transform.SetParent(root.transform);
        Hud();
        return root;
    }

    protected static playerHudScript Hud()
    {
        GameObject canvas = Build("PlayerCanvas", go =>
        {
            go.AddComponent<Canvas>();
            go.AddComponent<pauseControllerScript>().enabled = false;
        });
        var hud = new GameObject("Player HUD").AddComponent<playerHudScript>();
        hud.transform.SetParent(canvas.transform);
        HudObjects();
        hud.healthIcons = Icons("Health");
        hud.energyIcons = Icons("Energy");
        hud.inventoryIcons = Icons("Item");
        hud.backPackIcon = new GameObject("Backpack Icon");
        hud.backpackTrueIcon = new GameObject("Backpack").AddComponent<Image>();
        Set(hud, "mixer", Resources.Load<AudioMixer>("Mixer"));
        // The named Animator and AudioSource fields are filled in loops by name, and every source
        // is added to the HUD's own object.
        foreach (string anim in new[] { "healthAnim", "energyAnim" })
            Set(hud, anim, new GameObject(anim).AddComponent<Animator>());
        foreach (string source in new[] { "lowHealth", "lowEnergy", "moneyLost", "moneyGained" })
            Set(hud, source, hud.gameObject.AddComponent<AudioSource>());
        Set(hud, "painSounds", new[] { Clip() });
        Set(hud, "fallSounds", new[] { Clip() });
        hud.yawnSounds = new[] { Clip(), Clip(), Clip() };
        return hud;
    }

    /// <summary>
    /// Seven icons per row, each starting at a quarter alpha and with its own Animator.
    /// </summary>
    static Image[] Icons(string name) => Enumerable.Range(0, 7).Select(i =>
    {
        var go = new GameObject(name + " Icon " + i);
        go.AddComponent<Animator>();
        var icon = go.AddComponent<Image>();
        icon.color = new Color(1f, 1f, 1f, 0.25f);
        return icon;
    }).ToArray();

    /// <summary>
    /// GameObject.Find returns null when no active object has that name, so reading the text throws
    /// unless the HUD text exists.
    /// </summary>
    protected static string Objective => GameObject.Find("Objective Text").GetComponent<TextMeshProUGUI>().text;

    protected static Collider MainCharacter => GameObject.Find("Main Character").GetComponent<Collider>();

    /// <summary>
    /// SendMessage calls OnTriggerEnter on every script on the trigger's object. Without a collider
    /// argument, the Main Character's collider is sent as the player.
    /// </summary>
    protected static void Enter(Component trigger, Collider other = null) => trigger.gameObject.SendMessage("OnTriggerEnter", other ?? MainCharacter);

    protected static GameObject Spawn(string name, Vector3 at)
    {
        var go = new GameObject(name);
        go.transform.position = at;
        return go;
    }
}
