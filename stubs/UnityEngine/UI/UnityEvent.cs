// Stand-in for the Unity engine: UnityEngine.Events UnityEvent and UnityAction. Invoke calls the
// listeners in the order they were added, skipping those whose target object has been destroyed,
// as Unity does. Listeners added at run time are not copied by Instantiate.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        readonly List<Delegate> calls = new List<Delegate>();

        internal void Add(Delegate call) => calls.Add(call);

        internal void Remove(Delegate call) => calls.Remove(call);

        public void RemoveAllListeners() => calls.Clear();

        internal IEnumerable<T> Calls<T>() where T : Delegate
        {
            foreach (Delegate call in calls.ToArray())
                if (!(call.Target is Object target) || target != null) yield return (T)call;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);

        public void RemoveListener(UnityAction call) => Remove(call);

        public void Invoke()
        {
            foreach (UnityAction call in Calls<UnityAction>()) call();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);

        public void RemoveListener(UnityAction<T0> call) => Remove(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in Calls<UnityAction<T0>>()) call(arg0);
        }
    }
}
