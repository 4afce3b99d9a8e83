// Stand-in for the Unity engine: Animator and AnimatorStateInfo. Nothing moves: the animator keeps
// the parameters it is given and the state each layer is in, whose normalized time advances with
// scaled time and speed. A trigger stays set until ResetTrigger (or until the host consumes it as
// a transition would). Animation events are raised by the host, as the engine would at that point
// of a clip. Disabling the animator resets its parameters and states, as Unity does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string stateName;
        internal float stateLength;
        internal float stateNormalizedTime;

        public float length => stateLength;
    }

    public class Animator : Behaviour, IEngineUpdate, IEngineComponent
    {
        internal sealed class LayerState
        {
            public string name = "";
            public float length;
            public float normalizedTime;
        }

        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        internal readonly HashSet<string> triggers = new HashSet<string>();

        // Every SetTrigger call, in order, whether or not the trigger was consumed or reset since.
        [NonSerialized] internal readonly List<string> firedTriggers = new List<string>();

        // The state each layer is in, set by the host (Unity takes it from the controller asset).
        internal List<LayerState> layers = new List<LayerState>();

        internal bool keepAnimatorControllerStateOnDisable;

        public float speed { get; set; } = 1f;

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) ? value : triggers.Contains(name);

        public void SetFloat(string name, float value) => floats[name] = value;

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            firedTriggers.Add(name);
        }

        public void ResetTrigger(string name) => triggers.Remove(name);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (layerIndex < 0 || layerIndex >= Math.Max(1, layers.Count))
            {
                Debug.LogError("Invalid Layer Index '" + layerIndex + "'");
                return default;
            }
            if (layerIndex >= layers.Count) return default;
            LayerState s = layers[layerIndex];
            return new AnimatorStateInfo { stateName = s.name, stateLength = s.length, stateNormalizedTime = s.normalizedTime };
        }

        // Host: puts a layer in a state of the given length (seconds), from its start.
        internal void SetState(int layerIndex, string stateName, float length)
        {
            while (layers.Count <= layerIndex) layers.Add(new LayerState());
            layers[layerIndex] = new LayerState { name = stateName, length = length };
        }

        // Host: a transition taking the trigger; tells whether it was set.
        internal bool ConsumeTrigger(string name) => triggers.Remove(name);

        // Host: an animation event at this point of a clip, calling the function on the scripts of
        // the animator's object.
        internal void RaiseAnimationEvent(string functionName, object parameter = null)
        {
            bool received = false;
            foreach (Component c in gameObject.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) received |= Messages.Send(mb, functionName, parameter);
            if (!received) Debug.LogError("AnimationEvent '" + functionName + "' has no receiver! Are you missing a component?");
        }

        void IEngineComponent.OnEnabled() { }

        void IEngineComponent.OnDisabled()
        {
            if (keepAnimatorControllerStateOnDisable) return;
            bools.Clear();
            floats.Clear();
            triggers.Clear();
            foreach (LayerState s in layers) s.normalizedTime = 0f;
        }

        void IEngineUpdate.EngineUpdate(float deltaTime)
        {
            foreach (LayerState s in layers)
                if (s.length > 0f) s.normalizedTime += deltaTime * speed / s.length;
        }
    }
}
