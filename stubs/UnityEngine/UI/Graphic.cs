// Stand-in for the Unity engine: the UI's drawn elements (UnityEngine.UI Graphic, MaskableGraphic,
// Text, Image) and GraphicRaycaster, with UnityEngine.EventSystems UIBehaviour as their base.
// Nothing is drawn; a host reads back the text, sprite and colour set.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : EventSystems.UIBehaviour
    {
        Color colorValue = Color.white;

        public virtual Color color { get => colorValue; set => colorValue = value; }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        string textValue = "";

        public virtual string text { get => textValue; set => textValue = value ?? ""; }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    public class GraphicRaycaster : EventSystems.UIBehaviour
    {
    }
}
