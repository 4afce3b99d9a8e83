// Stand-in for the Unity engine: Canvas, CanvasGroup and RectTransform, the UI's holders. Nothing
// is drawn; a host reads back whether a canvas is enabled and a group's alpha.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
    }

    public sealed class CanvasGroup : Behaviour
    {
        float alphaValue = 1f;

        public float alpha { get => alphaValue; set => alphaValue = Mathf.Clamp01(value); }

        public bool interactable { get; set; } = true;
    }

    public sealed class RectTransform : Transform
    {
    }
}
