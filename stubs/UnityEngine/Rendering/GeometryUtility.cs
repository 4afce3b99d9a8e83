// Stand-in for the Unity engine: Plane and GeometryUtility, a camera's view frustum as six planes
// (left, right, bottom, top, near, far, normals pointing inwards) and the test of a box against them.
namespace UnityEngine
{
    public struct Plane
    {
        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            normal = inNormal.normalized;
            distance = -Vector3.Dot(normal, inPoint);
        }

        public Vector3 normal { get; set; }
        public float distance { get; set; }

        public float GetDistanceToPoint(Vector3 point) => Vector3.Dot(normal, point) + distance;
    }

    public static class GeometryUtility
    {
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            Quaternion rot = camera.transform.rotation;
            Vector3 eye = camera.transform.position, forward = rot * Vector3.forward;
            float tanY = Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad), tanX = tanY * camera.aspect;
            return new[]
            {
                new Plane(rot * new Vector3(1f, 0f, tanX), eye),
                new Plane(rot * new Vector3(-1f, 0f, tanX), eye),
                new Plane(rot * new Vector3(0f, 1f, tanY), eye),
                new Plane(rot * new Vector3(0f, -1f, tanY), eye),
                new Plane(forward, eye + forward * camera.nearClipPlane),
                new Plane(-forward, eye + forward * camera.farClipPlane),
            };
        }

        // The box is outside when its corner furthest along a plane's normal is still behind that plane.
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            Vector3 c = bounds.center, e = bounds.extents;
            foreach (Plane p in planes)
            {
                Vector3 n = p.normal;
                var far = new Vector3(c.x + (n.x >= 0f ? e.x : -e.x), c.y + (n.y >= 0f ? e.y : -e.y), c.z + (n.z >= 0f ? e.z : -e.z));
                if (p.GetDistanceToPoint(far) < 0f) return false;
            }
            return true;
        }
    }
}
