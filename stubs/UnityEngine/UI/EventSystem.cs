// Stand-in for the Unity engine: UnityEngine.EventSystems EventSystem. EventSystem.current is the
// first of the enabled event systems, as in Unity; it keeps the selected object.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> enabledSystems = new List<EventSystem>();

        static EventSystem() => Engine.onReset.Add(enabledSystems.Clear);

        GameObject selected;

        public static EventSystem current => enabledSystems.Count > 0 ? enabledSystems[0] : null;

        public GameObject currentSelectedGameObject => selected;

        public void SetSelectedGameObject(GameObject selected) => this.selected = selected;

        void OnEnable() => enabledSystems.Add(this);

        void OnDisable() => enabledSystems.Remove(this);
    }
}
