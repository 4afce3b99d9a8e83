// Stand-in for the Unity engine: Input answers from the keys, mouse buttons and axes that the
// host holds (UnityEngine.StandIn.Host); Down and Up are true only in the frame of the change.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
        Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> previous = new HashSet<KeyCode>();
        static HashSet<KeyCode> current = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        // Called at the start of each frame: what is held now against the frame before.
        internal static void BeginFrame()
        {
            previous = current;
            current = new HashSet<KeyCode>(held);
        }

        internal static void Reset()
        {
            held.Clear();
            previous.Clear();
            current.Clear();
            axes.Clear();
        }

        public static bool GetKey(KeyCode key) => current.Contains(key);
        public static bool GetKeyDown(KeyCode key) => current.Contains(key) && !previous.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !current.Contains(key) && previous.Contains(key);
        public static bool GetKeyDown(string name) => GetKeyDown(KeyFromName(name));

        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

        public static bool anyKey => current.Count > 0;
        public static bool anyKeyDown => current.Any(k => !previous.Contains(k));

        public static string inputString
        {
            get
            {
                bool shift = GetKey(KeyCode.LeftShift) || GetKey(KeyCode.RightShift);
                string typed = "";
                foreach (KeyCode k in current.Where(k => !previous.Contains(k)).OrderBy(k => k))
                {
                    if (k >= KeyCode.A && k <= KeyCode.Z) typed += shift ? char.ToUpperInvariant((char)k) : (char)k;
                    else if (k >= KeyCode.Alpha0 && k <= KeyCode.Alpha9 || k == KeyCode.Space) typed += (char)k;
                    else if (k == KeyCode.Backspace) typed += '\b';
                    else if (k == KeyCode.Return) typed += '\n';
                }
                return typed;
            }
        }

        /// <summary>
        /// An axis that was never set gives 0 here, unlike Unity, which throws an ArgumentException
        /// for an axis not set up in the input manager.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;

        // The default input manager's buttons: Fire1 is the left mouse button or left Ctrl, Fire2 the
        // right mouse button or left Alt.
        static KeyCode[] ButtonKeys(string buttonName)
        {
            switch (buttonName)
            {
                case "Fire1": return new[] { KeyCode.Mouse0, KeyCode.LeftControl };
                case "Fire2": return new[] { KeyCode.Mouse1, KeyCode.LeftAlt };
                // Only Fire1 and Fire2 are known, so other buttons of Unity's default input
                // manager, such as Jump or Fire3, throw here though Unity answers them.
                default: throw new ArgumentException("Input Button " + buttonName + " is not setup.");
            }
        }

        public static bool GetButtonDown(string buttonName) => ButtonKeys(buttonName).Any(GetKeyDown);

        // Key names as Unity's input manager gives them ("space", "left shift", "e").
        static KeyCode KeyFromName(string name)
        {
            // Spaces are dropped and the rest is matched against enum names, so names such as "1",
            // "up" or "[1]", which Unity maps to keys, throw here instead.
            string n = name.Replace(" ", "");
            foreach (KeyCode k in Enum.GetValues(typeof(KeyCode)))
                if (string.Equals(k.ToString(), n, StringComparison.OrdinalIgnoreCase)) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }
    }
}
