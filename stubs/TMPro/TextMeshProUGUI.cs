// Replacement for the TextMeshPro package (TMPro): the UI text component the scripts write to.
// The text set is kept and can be read back; nothing is drawn. Colour and enabled come from the
// UI Graphic it derives from, as in the package.
namespace TMPro
{
    public abstract class TMP_Text : UnityEngine.UI.MaskableGraphic
    {
        string textValue = "";

        public string text
        {
            get => textValue;
            set => textValue = value;
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
