// Stand-in for the Unity engine: the UI's controls (UnityEngine.UI Selectable and Button). The
// scripts only hold them.
namespace UnityEngine.UI
{
    public class Selectable : EventSystems.UIBehaviour
    {
    }

    public class Button : Selectable
    {
    }
}
