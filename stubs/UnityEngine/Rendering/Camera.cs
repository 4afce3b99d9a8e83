// Stand-in for the Unity engine: Camera. Nothing is drawn; a camera keeps its settings, and its view
// (position, rotation, field of view, clip planes, culling mask and the screen's or target
// texture's aspect) decides which renderers are visible.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour, IEngineComponent
    {
        // The enabled cameras on active objects, in the order they became live.
        static readonly List<Camera> live = new List<Camera>();

        static Camera() => Engine.onReset.Add(live.Clear);

        public static Camera main
        {
            get
            {
                foreach (Camera c in live)
                    if (Alive(c) && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public float fieldOfView { get; set; } = 60f;
        internal float nearClipPlane = 0.3f;
        internal float farClipPlane = 1000f;
        internal int cullingMask = -1;
        public RenderTexture targetTexture { get; set; }

        internal float aspect => targetTexture != null && targetTexture.height > 0
            ? targetTexture.width / (float)targetTexture.height
            : Screen.width / (float)Screen.height;

        void IEngineComponent.OnEnabled()
        {
            if (!live.Contains(this)) live.Add(this);
        }

        void IEngineComponent.OnDisabled() => live.Remove(this);

        internal static bool AnySees(Renderer r)
        {
            Vector3[] corners = null;
            foreach (Camera c in live)
            {
                if (!Alive(c) || (c.cullingMask & (1 << r.gameObject.layer)) == 0) continue;
                if (c.Sees(corners ??= r.WorldCorners())) return true;
            }
            return false;
        }

        // A box is out of view when all its corners lie outside one plane of the view frustum.
        bool Sees(Vector3[] worldCorners)
        {
            foreach (Plane plane in GeometryUtility.CalculateFrustumPlanes(this))
            {
                bool outside = true;
                foreach (Vector3 w in worldCorners) outside &= plane.GetDistanceToPoint(w) < 0f;
                if (outside) return false;
            }
            return true;
        }
    }
}
