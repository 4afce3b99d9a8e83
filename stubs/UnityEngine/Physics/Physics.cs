// Stand-in for the Unity engine: Physics queries (Raycast, RaycastAll, OverlapSphere) over the colliders of the
// active objects, with RaycastHit, and the Collision and ContactPoint that OnCollisionEnter/Exit receive. There
// is no solver: the host builds a Collision and sends it as a message.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        internal Collider m_Collider;
        internal Vector3 m_Point;
        internal Vector3 m_Normal;
        internal float m_Distance;

        public Collider collider => m_Collider;

        public Vector3 point => m_Point;

        public Vector3 normal => m_Normal;

        public float distance => m_Distance;

        public Rigidbody rigidbody => m_Collider != null ? m_Collider.attachedRigidbody : null;

        // As in Unity: the transform of the body the collider belongs to, else the collider's own.
        public Transform transform
        {
            get
            {
                Rigidbody body = rigidbody;
                return body != null ? body.transform : m_Collider != null ? m_Collider.transform : null;
            }
        }
    }

    public struct ContactPoint
    {
        internal Vector3 m_Point;
        internal Vector3 m_Normal;

        public Vector3 point => m_Point;

        public Vector3 normal => m_Normal;
    }

    public class Collision
    {
        readonly Collider other;
        readonly Rigidbody body;
        readonly Vector3 relative;
        readonly ContactPoint[] contactPoints;

        public Collision() { contactPoints = new ContactPoint[0]; }

        // One contact at point; its normal is the other collider's outward normal there (pointing from
        // the other collider towards the one receiving the message, as in Unity).
        internal Collision(Collider other, Vector3 point, Vector3 relativeVelocity)
        {
            this.other = other;
            body = other != null ? other.attachedRigidbody : null;
            relative = relativeVelocity;
            Vector3 normal = other != null ? other.NormalAt(point) : Vector3.zero;
            contactPoints = new[] { new ContactPoint { m_Point = point, m_Normal = normal } };
        }

        public Collider collider => other;

        public Rigidbody rigidbody => body;

        public Transform transform => body != null ? body.transform : other != null ? other.transform : null;

        public GameObject gameObject => body != null ? body.gameObject : other != null ? other.gameObject : null;

        public Vector3 relativeVelocity => relative;

        public ContactPoint[] contacts => (ContactPoint[])contactPoints.Clone();

        public ContactPoint GetContact(int index) => contactPoints[index];
    }

    public static class Physics
    {
        internal const int IgnoreRaycastLayer = 1 << 2;
        internal const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        internal const int AllLayers = ~0;

        // Unity's queriesHitTriggers defaults to true: queries hit trigger colliders too.
        internal static IEnumerable<Collider> Colliders(int layerMask)
        {
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Component c in go.components.ToArray())
                    if (c is Collider col && col.InWorld) yield return col;
            }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit[] hits = RaycastAll(origin, direction, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : default;
            return hits.Length > 0;
        }

        // All the colliders the ray enters within maxDistance, nearest first. A collider the ray starts
        // inside is not hit, as in Unity.
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit>();
            Vector3 dir = direction.normalized;
            if (dir == Vector3.zero) return hits.ToArray();
            foreach (Collider c in Colliders(layerMask))
                if (c.RaycastShape(origin, dir, out float d, out Vector3 n) && d <= maxDistance)
                    hits.Add(new RaycastHit { m_Collider = c, m_Point = origin + dir * d, m_Normal = n, m_Distance = d });
            return hits.OrderBy(h => h.m_Distance).ToArray();
        }

        // The colliders touching or inside the sphere.
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
            => Colliders(layerMask).Where(c => (c.ClosestPointTo(position) - position).sqrMagnitude <= radius * radius).ToArray();
    }
}
