// The player as a gameplay scene holds it (the character, its camera with the hands, the
// manual and the backpack, the HUD canvas and the managers), built for the hands, items and body tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using KinematicCharacterController;
using KinematicCharacterController.Examples;
using Michsky.UI.ModernUIPack;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using UnityEngine.UI;

/// <summary>
/// Builds the player the way a gameplay scene holds it and gives the tests helpers to drive it.
/// PlayerCanvas makes the HUD, the managers and the popup, and Player adds the floor, the
/// character, the camera with its hands, manual and backpack, and the function helper on top of
/// that. Wire fills a script's empty serialized fields by reflection with named children, clips and
/// the mixer, standing in for what the scene would assign. The protected fields stay null until a
/// test calls PlayerCanvas or Player.
/// </summary>
public abstract class PlayerTest : GameTest
{
    /// <summary>
    /// Set by PlayerCanvas, or by Player through it. Hands stays null when Player is built with
    /// modded set.
    /// </summary>
    protected progressManager Progress;
    protected NotificationManager Note;
    protected GameObject Body, Cam;
    protected KinematicCharacterMotor Motor;
    protected newPlayerInteraction Hands;
    protected playerFunctionHelper Helper;
    protected playerHudScript Hud;
    protected employeeManualScript Manual;
    protected newBackpackScript Pack;

    protected PlayerTest(string scene = "BurgerFarm") : base(scene) { }

    /// <summary>
    /// Mono at 100 samples per second, so the length is seconds × 100 samples: 1 second gives 100.
    /// Fractions are truncated.
    /// </summary>
    protected static AudioClip Clip(string name, float seconds = 1f) => AudioClip.Create(name, (int)(seconds * 100), 1, 100, false);

    /// <summary>
    /// Types that Wire creates on a new child when a field has exactly that type. Subclasses and
    /// interfaces don't match.
    /// </summary>
    static readonly Type[] Wired = { typeof(AudioSource), typeof(Animator), typeof(Image), typeof(Light), typeof(ParticleSystem),
        typeof(HorizontalSelector), typeof(MeshRenderer), typeof(Canvas), typeof(TextMeshProUGUI), typeof(LineRenderer), typeof(Aura2API.AuraCamera) };

    // Sets what the scene wires into a script's serialized fields that are still empty: a child object
    // (with the component asked for) named after the field, a mixer, a clip named after the field (also
    // on a source) and four clips "<field>0".."<field>3" for a clip list.
    protected static T Wire<T>(T script, params string[] except) where T : Component
    {
        // Walks from the script's own type up to, but not including, MonoBehaviour, so fields
        // inherited from script base classes are wired too. DeclaredOnly keeps each field from
        // being seen twice.
        for (Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Only public fields or those marked [SerializeField] are touched, matching what
                // Unity serializes. Names in except are left as they are.
                if (except.Contains(f.Name) || !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                object v = f.GetValue(script);
                Type ft = f.FieldType;
                // Clip arrays and lists are filled only when empty. A field named "hits" would get
                // clips hits0 to hits3.
                if (ft == typeof(AudioClip[]) && ((Array)v).Length == 0) f.SetValue(script, Enumerable.Range(0, 4).Select(i => Clip(f.Name + i)).ToArray());
                else if (ft == typeof(List<AudioClip>) && ((List<AudioClip>)v).Count == 0) ((List<AudioClip>)v).AddRange(Enumerable.Range(0, 4).Select(i => Clip(f.Name + i)));
                else if (v != null && !(v is UnityEngine.Object o && o == null)) continue;
                else if (ft == typeof(AudioClip)) f.SetValue(script, Clip(f.Name));
                else if (ft == typeof(AudioMixer)) f.SetValue(script, Resources.Load<AudioMixer>("Mixer"));
                else if (ft == typeof(GameObject)) f.SetValue(script, Child(script.transform, f.Name));
                else if (Wired.Contains(ft)) f.SetValue(script, Child(script.transform, f.Name).AddComponent(ft));
                // This runs for every visited field, including ones that were already set, so any
                // source found without a clip gets one named after its field.
                if (f.GetValue(script) is AudioSource source && source.clip == null) source.clip = Clip(f.Name);
            }
        return script;
    }

    protected static GameObject Child(Transform parent, string name, Vector3 local = default)
    {
        var go = new GameObject(name);
        // With worldPositionStays false, localPosition is an offset from the parent rather than a
        // world point.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = local;
        return go;
    }

    protected static T Make<T>(string name, Vector3 position = default) where T : Component
    {
        var go = new GameObject(name);
        go.transform.position = position;
        return go.AddComponent<T>();
    }

    // A loose item in the world: a box with a body, tagged as the item's kind.
    protected static GameObject Item(string name, Vector3 position, string tag = "Equippable", params Type[] scripts)
    {
        // A 0.3-unit box with a non-kinematic body, so it falls and can be picked up. Each script
        // in scripts is added and then wired.
        var go = new GameObject(name) { tag = tag };
        go.transform.position = position;
        go.AddComponent<BoxCollider>().size = Vector3.one * 0.3f;
        go.AddComponent<Rigidbody>();
        foreach (Type s in scripts) Wire(go.AddComponent(s));
        return go;
    }

    /// <summary>
    /// y 1.6 is the camera's height in Player, so the point lies straight ahead of the eyes at the
    /// given distance along z.
    /// </summary>
    protected static Vector3 Ahead(float distance = 1.5f) => new Vector3(0f, 1.6f, distance);

    // The HUD canvas with its icons and labels, the managers, the popup and the event system.
    protected void PlayerCanvas()
    {
        // The language is stored in prefs and on the progress manager before any HUD script
        // starts. Health and energy of 7 match the seven icons each.
        FileBasedPrefs.SetString("language", "English");
        Progress = Managers();
        Progress.language = "English";
        Progress.health = 7;
        Progress.energy = 7;
        Note = Popup();
        new GameObject("EventSystem").AddComponent<EventSystem>();
        var canvas = new GameObject("PlayerCanvas");
        canvas.AddComponent<Canvas>();
        // The pause controller is present but disabled.
        canvas.AddComponent<pauseControllerScript>().enabled = false;
        Hud = Child(canvas.transform, "Player HUD").AddComponent<playerHudScript>();
        Hud.healthIcons = Icons(Hud.transform, "Health", 7);
        Hud.energyIcons = Icons(Hud.transform, "Energy", 7);
        Hud.inventoryIcons = Icons(Hud.transform, "Slot", 4);
        Wire(Hud);
        // These objects have no fields pointing at them and are created under the exact names the
        // scripts look up.
        foreach (string n in new[] { "Glitch Effect Profile", "Super Glitch Effect", "Objective Panel" }) Child(canvas.transform, n).AddComponent<Animator>();
        foreach (string n in new[] { "Money Text", "Objective Text", "Location Text", "Stats Text" }) Child(canvas.transform, n).AddComponent<TextMeshProUGUI>().gameObject.AddComponent<Animator>();
        GameObject.Find("Stats Text").AddComponent<statsPageScript>();
        Child(canvas.transform, "Hollow Crosshair").AddComponent<Image>();
        Child(canvas.transform, "Full Crosshair").AddComponent<Image>();
    }

    static Image[] Icons(Transform parent, string name, int n)
        => Enumerable.Range(0, n).Select(i => { var go = Child(parent, name + i); go.AddComponent<Animator>(); return go.AddComponent<Image>(); }).ToArray();

    // The whole player: "Player" with the helper, "Main Character" on a concrete floor, "Camera" with
    // the hands, flashlight, manual and backpack, and the HUD.
    protected void Player(bool modded = false)
    {
        PlayerCanvas();
        // A 40×1×40 box centred at the origin, so its top is at y 0.5. Its concrete material is
        // what picks the footstep clips.
        var floor = Make<BoxCollider>("Floor", new Vector3(0f, 0f, 0f));
        floor.size = new Vector3(40f, 1f, 40f);
        floor.material = new PhysicMaterial("Surface_Concrete");
        var root = new GameObject("Player");
        root.AddComponent<ExamplePlayer>();
        // The body starts at y 0.9, resting on the floor's top at 0.5.
        Body = Child(root.transform, "Main Character", new Vector3(0f, 0.9f, 0f));
        Motor = Body.AddComponent<KinematicCharacterMotor>();
        Body.AddComponent<ExampleCharacterController>();
        // The rigidbody is kinematic while the motor drives the body. Swimming switches this.
        Body.AddComponent<Rigidbody>().isKinematic = true;
        Wire(Body.AddComponent<playerFootstepScript>());
        Cam = Child(root.transform, "Camera", new Vector3(0f, 1.6f, 0f));
        Cam.tag = "MainCamera";
        Cam.AddComponent<Camera>();
        Cam.AddComponent<ExampleCharacterCamera>();
        Cam.AddComponent<AudioSource>();
        Child(Cam.transform, "Left Hand Position");
        Child(Cam.transform, "Left Hand Unequip Position");
        Child(Cam.transform, "Player Flashlight").AddComponent<Light>();
        Manual = Child(Cam.transform, "Employee Manual").AddComponent<employeeManualScript>();
        Manual.gameObject.AddComponent<AudioSource>();
        // Three slots are given because the manual's page is read from slot 2 in ManualTests.
        Manual.gameObject.AddComponent<MeshRenderer>().materials = new[] { new Material(Shader.Find("Standard")), null, null };
        Manual.usageTimer = 0.3f;
        Manual.pages.AddRange(Pages("Page", 6));
        Manual.spanishPages.AddRange(Pages("Pagina", 6));
        // statsText is set before Wire runs so Wire keeps it. firstButton is excluded, so it stays
        // empty.
        Set(Manual, "statsText", GameObject.Find("Stats Text"));
        Wire(Manual, "firstButton");
        var backpackCanvas = Child(Cam.transform, "Backpack Canvas");
        // The inactive canvas is shared by the backpack and the hands.
        backpackCanvas.SetActive(false);
        Pack = Child(Cam.transform, "Backpack").AddComponent<newBackpackScript>();
        Pack.gameObject.AddComponent<AudioSource>();
        Pack.backpackCanvas = backpackCanvas;
        Wire(Pack);
        // Hands is assigned only in the non-modded branch, so with modded it stays null and the
        // canvas isn't given to it. Both kinds of hands still get the motor, the ignore mask and
        // wiring.
        MonoBehaviour hands = modded ? Cam.AddComponent<moddedPlayerInteraction>() : Hands = Cam.AddComponent<newPlayerInteraction>();
        if (Hands != null) Hands.backpackCanvas = backpackCanvas;
        Set(hands, "motor", Motor);
        // The mask holds layer 29 alone.
        Set(hands, "layersToIgnore", (LayerMask)(1 << 29));
        // currentItem is excluded so the hands start empty.
        Wire(hands, "currentItem");
        Helper = root.AddComponent<playerFunctionHelper>();
        Helper.hudSFX = root.AddComponent<AudioSource>();
    }

    protected static List<Material> Pages(string name, int n)
        => Enumerable.Range(0, n).Select(i => new Material(Shader.Find("Standard")) { name = name + i }).ToList();

    /// <summary>
    /// The key is looked up at call time, so it follows the current binding.
    /// </summary>
    protected static void Key(KeybindingActions action) => Host.Press(inputManager.instance.GetKeyForAction(action));

    // Looks at an item ahead and presses Interact, then lets the equip ease finish.
    protected void PickUp()
    {
        Key(KeybindingActions.Interact);
        // Half a second covers the equip ease.
        Host.Seconds(0.5f);
    }

    /// <summary>
    /// Holds the control for exactly one frame. The second step lets the release be seen.
    /// </summary>
    protected static void Tap(InControl.InputControl control)
    {
        control.SetPressed(true);
        Host.Step();
        control.SetPressed(false);
        Host.Step();
    }

    /// <summary>
    /// Fails with every recorded exception as the message, one per line.
    /// </summary>
    protected static void Clean() => Xunit.Assert.False(Host.Exceptions.Any(), string.Join("\n", Host.Exceptions));
}
