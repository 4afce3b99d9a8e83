// Stand-in for the Unity engine: LineRenderer, a Renderer that keeps the points of its line.
namespace UnityEngine
{
    public sealed class LineRenderer : Renderer
    {
        // The line's points (two by default, as in Unity).
        internal Vector3[] positions = { Vector3.zero, new Vector3(0f, 0f, 1f) };

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= positions.Length)
            {
                Debug.LogError("LineRenderer.SetPosition index out of bounds!");
                return;
            }
            positions[index] = position;
        }
    }
}
