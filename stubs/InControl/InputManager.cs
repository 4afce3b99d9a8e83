// Replacement for the InControl package: the active input device and its controls. The active
// device is the one the host sets (UnityEngine.StandIn.Host); with none set, ActiveDevice is a null
// device whose controls are never pressed. As with the engine's keys, WasPressed and WasReleased
// are true only in the frame of the change: each frame the device takes the state the host holds.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace InControl
{
    public static class InputManager
    {
        static InputDevice activeDevice;
        static bool hooked;

        public static InputDevice ActiveDevice => activeDevice ?? InputDevice.Null;

        internal static void SetActiveDevice(InputDevice device)
        {
            activeDevice = device;
            if (hooked) return;
            hooked = true;
            Engine.beginFrame.Add(() => activeDevice?.BeginFrame());
            Engine.onReset.Add(() => activeDevice = null);
        }
    }

    public class InputDevice
    {
        internal static readonly InputDevice Null = new InputDevice("None", true);

        readonly List<InputControl> controls = new List<InputControl>();

        public InputDevice(string name) : this(name, false) { }

        InputDevice(string name, bool isNull)
        {
            Name = name;
            Action1 = Control(isNull);
            Action2 = Control(isNull);
            Action3 = Control(isNull);
            Action4 = Control(isNull);
            LeftBumper = Control(isNull);
            RightBumper = Control(isNull);
            RightTrigger = Control(isNull);
            RightStickButton = Control(isNull);
            DPadLeft = Control(isNull);
            DPadRight = Control(isNull);
            Command = Control(isNull);
        }

        InputControl Control(bool isNull)
        {
            var control = new InputControl { neverPressed = isNull };
            controls.Add(control);
            return control;
        }

        public string Name { get; }
        public InputControl Action1 { get; }
        public InputControl Action2 { get; }
        public InputControl Action3 { get; }
        public InputControl Action4 { get; }
        public InputControl LeftBumper { get; }
        public InputControl RightBumper { get; }
        public InputControl RightTrigger { get; }
        public InputControl RightStickButton { get; }
        public InputControl DPadLeft { get; }
        public InputControl DPadRight { get; }
        public InputControl Command { get; }

        // In use: some control is held this frame.
        public bool IsActive => controls.Any(c => c.IsPressed);

        public bool AnyButtonWasReleased => controls.Any(c => c.WasReleased);

        internal void BeginFrame()
        {
            foreach (InputControl c in controls) c.BeginFrame();
        }
    }

    public class OneAxisInputControl
    {
        internal bool neverPressed;
        bool held, thisFrame, lastFrame;

        public bool IsPressed => thisFrame;
        public bool WasPressed => thisFrame && !lastFrame;
        public bool WasReleased => !thisFrame && lastFrame;

        // Held down or let go by the host (a test's pad); the device reads it at the next frame.
        public void SetPressed(bool pressed) => held = pressed && !neverPressed;

        internal void BeginFrame()
        {
            lastFrame = thisFrame;
            thisFrame = held;
        }

        public static implicit operator bool(OneAxisInputControl control) => control.IsPressed;
    }

    public class InputControl : OneAxisInputControl
    {
    }
}
