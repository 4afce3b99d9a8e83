// Stand-in for the Unity engine: what the engine itself does and a host must drive. It resets the
// world, steps frames, holds keys, buttons and axes, creates a scene's contents when it loads, and
// reads back what the engine recorded (the log, the addresses opened, a quit).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
    public static class Host
    {
        public const float FrameTime = 1f / 60f;

        // Creates what a scene holds, called when the scene loads (before sceneLoaded is raised).
        public static Action<Scene> SceneContents;

        // Destroys everything and starts again in the given scene (by default the first of the build),
        // with the random numbers seeded alike each time.
        public static void Reset(string scene = null)
        {
            Engine.Reset();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reset();
            Resources.Reset();
            Debug.log.Clear();
            Random.InitState(0);
            Application.openedUrls.Clear();
            Application.quitRequested = false;
            SceneContents = null;
            foreach (Action reset in Engine.onReset.ToArray()) reset();
            SceneManager.Reset(scene);
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Engine.Frame(FrameTime);
        }

        // Steps frames until this much unscaled time has passed.
        public static void Seconds(float seconds) => Step(Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-3)));

        public static void Hold(KeyCode key) => Input.held.Add(key);

        public static void Release(KeyCode key) => Input.held.Remove(key);

        // Holds a key for one frame; it is released in the frame after.
        public static void Press(KeyCode key)
        {
            Hold(key);
            Step();
            Release(key);
            Step();
        }

        public static void SetAxis(string axis, float value) => Input.axes[axis] = value;



        public static void SetDevice(InControl.InputDevice device) => InControl.InputManager.SetActiveDevice(device);

        public static void Hear(string phrase) => Windows.Speech.KeywordRecognizer.Hear(phrase);

        // Sends a collision with the other collider to the target, as the physics engine would.
        public static void Collide(GameObject target, Collider other, Vector3 point, Vector3 relativeVelocity, string message = "OnCollisionEnter")
            => target.SendMessage(message, new Collision(other, point, relativeVelocity), SendMessageOptions.DontRequireReceiver);

        public static IEnumerable<string> Log => Debug.log.Select(l => l.message);

        public static IEnumerable<string> Errors => Debug.log.Where(l => l.type == LogType.Error || l.type == LogType.Exception).Select(l => l.message);

        public static IEnumerable<string> Exceptions => Debug.log.Where(l => l.type == LogType.Exception).Select(l => l.message);

        public static bool EchoLog { get => Debug.echo; set => Debug.echo = value; }

        public static IReadOnlyList<string> OpenedUrls => Application.openedUrls;

        public static bool QuitRequested => Application.quitRequested;
    }
}
