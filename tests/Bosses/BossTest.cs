// What the boss levels hold for the player: the managers, the rig with the motor and
// the HUD with the objects it finds by name, and the popup.
using KinematicCharacterController;
using Michsky.UI.ModernUIPack;
using UnityEngine;
using UnityEngine.UI;

public abstract class BossTest : GameTest
{
    protected BossTest(string scene) : base(scene) { }

    protected progressManager Progress;
    protected NotificationManager Note;
    protected GameObject Body;

    protected static AudioClip Clip(string name) => Resources.Load<AudioClip>("Sounds/" + name);

    protected static AudioClip[] Clips(string name) => new[] { Clip(name) };

    protected static T With<T>(string name, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    // Something the player drops or throws, with its collider (and body, as food has).
    protected static GameObject Food(string name, string tag = "Untagged")
    {
        var food = With<BoxCollider>(name).gameObject;
        food.AddComponent<Rigidbody>();
        food.tag = tag;
        return food;
    }

    protected Collider PlayerCollider => Body.GetComponent<Collider>();

    // The player: the rig with its helper, the "Main Character" with the motor and its collider,
    // the "Camera", and the HUD with its icons and sounds.
    protected void Player(string language = "English")
    {
        Progress = Managers();
        Progress.language = language;
        Progress.health = 7;
        Progress.energy = 7;
        Note = Popup();
        HudObjects();
        Build("Player", rig =>
        {
            rig.AddComponent<playerFunctionHelper>().hudSFX = rig.AddComponent<AudioSource>();
            Body = new GameObject("Main Character");
            Body.transform.SetParent(rig.transform, false);
            Body.AddComponent<KinematicCharacterMotor>();
            Body.AddComponent<CapsuleCollider>();
            Body.AddComponent<Rigidbody>();
            new GameObject("Camera").transform.SetParent(Body.transform, false);
            var hud = With<playerHudScript>("Player HUD", rig.transform);
            Set(hud, "mixer", Resources.Load<UnityEngine.Audio.AudioMixer>("Mixer"));
            hud.healthIcons = Icons(hud.transform);
            hud.energyIcons = Icons(hud.transform);
            hud.backPackIcon = new GameObject("Backpack Icon");
            foreach (string f in new[] { "healthAnim", "energyAnim" }) Set(hud, f, hud.gameObject.AddComponent<Animator>());
            foreach (string f in new[] { "lowHealth", "lowEnergy", "moneyGained", "moneyLost" }) Set(hud, f, hud.gameObject.AddComponent<AudioSource>());
            Set(hud, "painSounds", Clips("Pain"));
            Set(hud, "electrocute", Clip("Shock"));
        });
    }

    static Image[] Icons(Transform hud)
    {
        var icons = new Image[7];
        for (int i = 0; i < 7; i++)
        {
            icons[i] = With<Image>("Icon", hud);
            icons[i].gameObject.AddComponent<Animator>();
        }
        return icons;
    }

    protected static string Objective => GameObject.Find("Objective Text").GetComponent<TMPro.TextMeshProUGUI>().text;
}
