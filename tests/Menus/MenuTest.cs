using KinematicCharacterController;
using KinematicCharacterController.Examples;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

// What the menu, pause and player scenes hold, built as the scenes would hold it.
public abstract class MenuTest : GameTest
{
    protected MenuTest(string scene) : base(scene) { }

    protected static AudioClip Clip(string name, float seconds = 1f) => AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);

    protected static GameObject Child(GameObject parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    protected static TextMeshProUGUI Label(GameObject parent, string name)
        => Child(parent, name).AddComponent<TextMeshProUGUI>();

    protected static EventSystem Events() => new GameObject("EventSystem").AddComponent<EventSystem>();

    // The player: the character with its motor, controller, footsteps and camera, standing on a
    // floor. The HUD and the hands are there for the flags other scripts read (dead, the manual
    // held); their own frames belong to other jobs, so they stay idle here.
    protected static playerFunctionHelper Player()
    {
        playerFunctionHelper helper = null;
        Build("Player", root =>
        {
            root.AddComponent<ExamplePlayer>();
            helper = root.AddComponent<playerFunctionHelper>();
            GameObject body = Child(root, "Main Character");
            body.AddComponent<KinematicCharacterMotor>();
            body.AddComponent<ExampleCharacterController>();
            var steps = body.AddComponent<playerFootstepScript>();
            Set(steps, "fallingWind", body.AddComponent<AudioSource>());
            Set(steps, "footstepSource", body.AddComponent<AudioSource>());
            GameObject cam = Child(body, "Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            cam.AddComponent<ExampleCharacterCamera>();
            cam.AddComponent<ColorBlindFilter>();
            cam.AddComponent<newPlayerInteraction>().enabled = false;
            GameObject floor = Child(root, "Floor");
            floor.transform.position = new Vector3(0f, -0.75f, 0f);
            floor.AddComponent<BoxCollider>();
            Child(root, "HUD").AddComponent<playerHudScript>().enabled = false;
        });
        return helper;
    }

    // The post-processing volume with its eight profiles (VHS ... THE VOID).
    protected static postProcessingControlScript PostProcessing()
    {
        postProcessingControlScript control = null;
        Build("Post Processing", go =>
        {
            control = go.AddComponent<postProcessingControlScript>();
            control.volume = go.AddComponent<PostProcessVolume>();
            control.profiles = new PostProcessProfile[8];
            for (int i = 0; i < 8; i++) control.profiles[i] = ScriptableObject.CreateInstance<PostProcessProfile>();
        });
        return control;
    }

    // The "PlayerCanvas" with the pause menu, its sub-menus and the option labels.
    protected static pauseControllerScript PauseCanvas()
    {
        pauseControllerScript pause = null;
        Build("PlayerCanvas", go =>
        {
            pause = go.AddComponent<pauseControllerScript>();
            foreach (string menu in new[] { "pauseMenu", "settingsMenu", "visualsMenu", "controlsMenu", "soundMenu", "areYouSure", "pauseMusic", "bugReport", "debugButton" })
                Set(pause, menu, Child(go, menu, false));
            Set(pause, "mainMenuSelectorAfterBackButton", Child(go, "Main Menu Button"));
            Set(pause, "sfx", new AudioMixer());
            Set(pause, "music", new AudioMixer());
            Set(pause, "raycaster", go.AddComponent<GraphicRaycaster>());
            Set(pause, "tickSound", go.AddComponent<AudioSource>());
            Set(pause, "canvasGroup", go.AddComponent<CanvasGroup>());
            foreach (string label in new[] { "graphicsQuality", "invertMouse", "subtitleSelection", "languageSelection", "antiAliasingSelection", "anisotropicSelection", "vsyncSelection" })
                Set(pause, label, Label(go, label));
        });
        return pause;
    }

    protected static GameObject Menu(pauseControllerScript pause, string menu) => Get<GameObject>(pause, menu);

    // A play scene reached through the boot (the save exists, English chosen): the managers, the
    // player, the post-processing volume and the pause canvas, started.
    protected static pauseControllerScript PlayScene()
    {
        FileBasedPrefs.SetString("language", "English");
        Managers().language = "English";
        Events();
        Player();
        PostProcessing();
        pauseControllerScript pause = PauseCanvas();
        UnityEngine.StandIn.Host.Step(2);
        return pause;
    }
}
