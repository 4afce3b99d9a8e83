using System;
using System.Linq;
using System.Reflection;
using KinematicCharacterController;
using KinematicCharacterController.Examples;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

// What the scenes hold for the restaurant's events, the scares and the creatures.
public abstract class CreatureTest : GameTest
{
    // The draws start from the same seed in every test.
    protected CreatureTest(string scene = "BurgerFarm") : base(scene) => UnityEngine.Random.InitState(0);

    // No script may have thrown on the way.
    public override void Dispose()
    {
        string[] thrown = Host.Exceptions.ToArray();
        base.Dispose();
        Xunit.Assert.True(thrown.Length == 0, string.Join("\n", thrown));
    }

    // Sets the engine references the scene sets and the test leaves empty: an object (inactive, as the
    // scene's effects wait to be shown) for a GameObject, a child with the component for a component,
    // a one-second clip, two of each for an empty array. The game's scripts are placed by the test.
    protected static T Fill<T>(T script) where T : Component
    {
        for (Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !typeof(UnityEngine.Object).IsAssignableFrom(type)
                    || type.Assembly == typeof(progressManager).Assembly || type.IsAbstract || type == typeof(UnityEngine.Object)) continue;
                object v = f.GetValue(script);
                if (!f.FieldType.IsArray && v == null)
                    f.SetValue(script, Make(type, f.Name, script.transform));
                else if (f.FieldType.IsArray && ((Array)v).Length == 0)
                {
                    Array a = Array.CreateInstance(type, 2);
                    for (int i = 0; i < 2; i++) a.SetValue(Make(type, f.Name + i, script.transform), i);
                    f.SetValue(script, a);
                }
            }
        return script;
    }

    static object Make(Type type, string name, Transform parent)
    {
        if (type == typeof(AudioClip)) return AudioClip.Create(name, 44100, 1, 44100, false);
        if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
        {
            var go = new GameObject(name);
            if (type == typeof(GameObject))
            {
                go.SetActive(false);
                return go;
            }
            go.transform.SetParent(parent, false);
            return type == typeof(Transform) ? go.transform : Add(go, type);
        }
        return typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : Activator.CreateInstance(type, true);
    }

    // A component as the scene holds it: a sound source has its clip.
    protected static Component Add(GameObject go, Type type)
    {
        Component c = go.AddComponent(type);
        if (c is AudioSource s) s.clip = AudioClip.Create(go.name, 44100, 1, 44100, false);
        return c;
    }

    // A script on a new object at a place, with the engine components it reads, filled.
    protected static T Spawn<T>(string name, Vector3 at, params Type[] with) where T : MonoBehaviour
    {
        var go = new GameObject(name);
        go.transform.position = at;
        foreach (Type t in with) Add(go, t);
        return Fill(go.AddComponent<T>());
    }

    // The saved progress and the managers, in a language, on a day, with a health.
    protected static progressManager Progress(string language = "English", int day = 1, int health = 7)
    {
        FileBasedPrefs.SetInt("CurrentDay", day);
        progressManager p = Managers();
        p.language = language;
        p.currentDay = day;
        p.health = health;
        return p;
    }

    // The player as a scene holds it: "Player" (example player, playerFunctionHelper) with "Main
    // Character" (motor, controller, footsteps, capsule, body) and "Camera" (the main camera at eye
    // height, looking along +z); "PlayerCanvas" with the pause controller; the floor.
    protected static GameObject Player(Vector3 at = default)
    {
        var root = new GameObject("Player", typeof(ExamplePlayer));
        root.transform.position = at;
        var body = new GameObject("Main Character", typeof(KinematicCharacterMotor), typeof(ExampleCharacterController), typeof(CapsuleCollider), typeof(Rigidbody));
        body.tag = "Player";
        body.GetComponent<CapsuleCollider>().center = Vector3.up;
        body.transform.SetParent(root.transform, false);
        Fill(body.AddComponent<playerFootstepScript>());
        var cam = new GameObject("Camera", typeof(Camera), typeof(ExampleCharacterCamera)) { tag = "MainCamera" };
        cam.transform.SetParent(root.transform, false);
        cam.transform.localPosition = new Vector3(0, 1.6f, 0);
        cam.AddComponent<newPlayerInteraction>().enabled = false;
        Fill(root.AddComponent<playerFunctionHelper>());
        new GameObject("PlayerCanvas").AddComponent<pauseControllerScript>().enabled = false;
        var floor = new GameObject("Floor").AddComponent<BoxCollider>();
        floor.size = new Vector3(400, 0.2f, 400);
        floor.transform.position = at + new Vector3(0, -0.2f, 0);
        return body;
    }

    protected static Transform Eye => Camera.main.transform;

    // The HUD; the scripts here call its members (health, glitches, cues). Its own Start and Update
    // read the whole canvas and are left out.
    protected static playerHudScript Hud()
    {
        var hud = new GameObject("HUD").AddComponent<playerHudScript>();
        hud.enabled = false;
        hud.healthIcons = Enumerable.Range(0, 7).Select(i => new GameObject("Health " + i, typeof(Animator)).AddComponent<Image>()).ToArray();
        Fill(hud);
        Set(hud, "glitch", new GameObject("Glitch Effect Profile"));
        Set(hud, "badGlitch", new GameObject("Super Glitch Effect"));
        return hud;
    }

    protected static GameObject Glitch(playerHudScript hud, bool bad = false) => Get<GameObject>(hud, bad ? "badGlitch" : "glitch");

    // The restaurant's manager; its Start (the shift's set-up) is another job's and is left out.
    protected static burgerFarmManager Farm()
    {
        var farm = new GameObject("Burger Farm Manager").AddComponent<burgerFarmManager>();
        farm.enabled = false;
        Fill(farm);
        Set(farm, "acuShutters", new GameObject("Asset Containment Shutters", typeof(Animator)));
        Set(farm, "scaryMusic", new GameObject("Scary Music Sound Source").AddComponent<AudioSource>());
        var lights = new GameObject("Kitchen Lights").AddComponent<lightSwitchScript>();
        lights.enabled = false;
        lights.lightsEnabled = true;
        Set(farm, "kitchenLights", lights);
        return farm;
    }

    protected static dailyInfractionBoardScript Board() => Fill(new GameObject("Daily Infraction Board").AddComponent<dailyInfractionBoardScript>());

    // A prefab the game's code loads from Resources, placed as the game places it.
    protected static T Spawned<T>(string path, Vector3 at) where T : Component
        => UnityEngine.Object.Instantiate(Resources.Load<GameObject>(path), at, Quaternion.identity).GetComponent<T>();

    protected static void Enter(Component target, Component other, string message = "OnTriggerEnter")
        => target.gameObject.SendMessage(message, other.GetComponent<Collider>());

    protected static void Enter(Component target, GameObject other, string message = "OnTriggerEnter") => Enter(target, other.transform, message);

    protected static int Count(string name) => UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == name);

    protected static AudioSource Sound(Component script, string field) => Get<AudioSource>(script, field);

    protected static bool Played(AudioSource s) => s.played.Count > 0;
}
