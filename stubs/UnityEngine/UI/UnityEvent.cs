// Stand-in for the Unity engine: UnityEngine.Events UnityEvent and UnityAction. Invoke calls the
// listeners in the order they were added, skipping those whose target object has been destroyed,
// as Unity does. Listeners added at run time are not copied by Instantiate.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
                if (!(call.Target is Object target) || target != null) call();
        }
    }
}
