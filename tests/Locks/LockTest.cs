using System.Linq;
using KinematicCharacterController;
using Michsky.UI.ModernUIPack;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

// What the scenes with locks, doors, switches and explosives hold, built as the scenes
// would hold it.
public abstract class LockTest : GameTest
{
    protected progressManager Progress;
    protected NotificationManager Note;
    protected playerHudScript Hud;
    protected newPlayerInteraction Hands;
    protected GameObject Body;

    // The managers with the save in the given language, and the HUD's popup.
    protected void Game(string language = "English")
    {
        Progress = Managers();
        Progress.language = language;
        Note = Popup();
    }

    protected static AudioClip Clip(string name, float seconds = 1f) => AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);

    protected static GameObject Child(GameObject parent, string name, Vector3 at = default)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = at;
        return go;
    }

    // A sound source with its clip, on a child of the object.
    protected static AudioSource Sound(GameObject parent, string name = "Sound")
    {
        var source = Child(parent, name).AddComponent<AudioSource>();
        source.playOnAwake = false;
        source.clip = Clip(name);
        return source;
    }

    // The sound source on the object itself.
    protected static AudioSource Source(GameObject go, string clip = null)
    {
        var source = go.AddComponent<AudioSource>();
        source.playOnAwake = false;
        if (clip != null) source.clip = Clip(clip);
        return source;
    }

    protected static bool Heard(AudioSource source) => source.played.Count > 0;

    // A particle effect that waits to be played.
    protected static ParticleSystem Fx(GameObject parent, string name)
    {
        var fx = Child(parent, name).AddComponent<ParticleSystem>();
        fx.playOnAwake = false;
        return fx;
    }

    protected static Material Mat(string name) => Resources.Load<Material>("Materials/" + name);

    // The player standing at the origin, looking along +z from its camera at eye height: the
    // body the blasts find by name, the hands holding items, the HUD with its health icons and
    // the helper with its sound. Their own frames belong to other jobs, so they stay idle here.
    protected void Player()
    {
        Build("Player", root =>
        {
            var helper = root.AddComponent<playerFunctionHelper>();
            helper.enabled = false;
            helper.hudSFX = root.AddComponent<AudioSource>();
            Body = Child(root, "Main Character");
            Body.AddComponent<CapsuleCollider>();
            var motor = Body.AddComponent<KinematicCharacterMotor>();
            GameObject cam = Child(Body, "Camera", new Vector3(0f, 1.6f, 0f));
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            Hands = cam.AddComponent<newPlayerInteraction>();
            Hands.enabled = false;
            Set(Hands, "motor", motor);
            Set(Hands, "grabSource", cam.AddComponent<AudioSource>());
            Set(Hands, "clips", Enumerable.Range(0, 4).Select(i => Clip("grab" + i)).ToArray());
            GameObject canvas = Child(root, "HUD");
            Hud = canvas.AddComponent<playerHudScript>();
            Hud.enabled = false;
            Set(Hands, "playerHud", Hud);
            Hud.inventoryIcons = Icons(canvas, "Slot", 4);
            Hud.healthIcons = Icons(canvas, "Health", 7);
            Set(Hud, "glitch", Child(canvas, "Glitch Effect Profile"));
            Set(Hud, "healthAnim", canvas.AddComponent<Animator>());
            Set(Hud, "energyAnim", Child(canvas, "Energy").AddComponent<Animator>());
            Set(Hud, "lowHealth", Sound(canvas, "Low Health"));
            Set(Hud, "lowEnergy", Sound(canvas, "Low Energy"));
            Set(Hud, "painSounds", new[] { Clip("ouch") });
        });
        Progress.health = 7;
        Progress.energy = 7;
    }

    static Image[] Icons(GameObject canvas, string name, int count)
        => Enumerable.Range(0, count).Select(i =>
        {
            GameObject icon = Child(canvas, name + " " + i);
            icon.AddComponent<Animator>();
            return icon.AddComponent<Image>();
        }).ToArray();

    // The item in the player's hand, as the hands leave it once they have picked it up.
    protected void Hold(GameObject item)
    {
        Hands.inventory.Add(item);
        Hands.currentItem = item;
        Hud.inventoryCount = 1;
        item.tag = "Inventory";
        IUsable usable = item.GetComponent<IUsable>();
        usable.usable = true;
        usable.OnEquip();
        BoxCollider box = item.GetComponent<BoxCollider>();
        if (box != null) box.enabled = false;
    }

    // A burger bomb from the fabricator, lying (or held) at a place.
    protected static burgerBombScript Bomb(Vector3 at, bool noDamage = false)
    {
        var bomb = Object.Instantiate(Resources.Load<GameObject>("Crafted Items/Burger Bomb"), at, Quaternion.identity).GetComponent<burgerBombScript>();
        bomb.noDamage = noDamage;
        return bomb;
    }

    // The museum's breakable wall, whose collider a blast finds.
    protected static museumWall MuseumWall(Vector3 at, string key = "MuseumWall")
    {
        museumWall wall = null;
        Build("Museum Wall", go =>
        {
            go.transform.position = at;
            go.AddComponent<BoxCollider>();
            wall = go.AddComponent<museumWall>();
            Set(wall, "playerpref", key);
            Set(wall, "particle", Fx(go, "Dust"));
        });
        return wall;
    }

    // Holds the bound key of an action for one frame.
    protected static void Press(KeybindingActions action) => Host.Press(inputManager.instance.GetKeyForAction(action));
}
