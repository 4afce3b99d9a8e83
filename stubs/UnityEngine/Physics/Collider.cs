// Stand-in for the Unity engine: Collider, BoxCollider, SphereCollider, CapsuleCollider, MeshCollider and
// PhysicMaterial. A collider is a shape in the world (from its transform and its own centre, size, radius...)
// that the physics queries test; there is no solver.
using System;

namespace UnityEngine
{
    public class PhysicMaterial : Object
    {
        [NonSerialized] internal Collider owner;

        public PhysicMaterial() { }

        public PhysicMaterial(string name) { this.name = name; }
    }

    // The base collider is a unit box around the object's pivot (what a MeshCollider is taken to be,
    // the mesh being unknown). Rounded colliders (sphere, capsule) describe themselves as a segment
    // and a radius in world space.
    public class Collider : Component
    {
        bool enabledValue = true;
        internal PhysicMaterial sharedMaterial;

        public bool enabled { get => enabledValue; set => enabledValue = value; }

        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody => gameObject.GetComponentInParent<Rigidbody>();

        public Bounds bounds
        {
            // Computed even when the collider is disabled or its object is inactive, while Unity
            // gives an empty bounding box in those cases.
            get
            {
                if (Segment(out Vector3 p0, out Vector3 p1, out float r))
                {
                    var b = new Bounds(p0, Vector3.one * (2f * r));
                    b.Encapsulate(new Bounds(p1, Vector3.one * (2f * r)));
                    return b;
                }
                var result = new Bounds(transform.TransformPoint(BoxCenter), Vector3.zero);
                Vector3 e = BoxSize * 0.5f;
                for (int i = 0; i < 8; i++)
                    result.Encapsulate(transform.TransformPoint(BoxCenter + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
                return result;
            }
        }

        // Like Unity, reading material gives this collider its own copy of the shared material,
        // named "<name> (Instance)".
        public PhysicMaterial material
        {
            get
            {
                if (sharedMaterial == null || sharedMaterial.owner != this)
                {
                    PhysicMaterial source = sharedMaterial ?? new PhysicMaterial("Default");
                    var copy = (PhysicMaterial)source.CopyWithNewId();
                    copy.name = source.name + " (Instance)";
                    copy.owner = this;
                    sharedMaterial = copy;
                }
                return sharedMaterial;
            }
            set => sharedMaterial = value;
        }

        internal bool InWorld => !destroyed && enabledValue && gameObject != null && gameObject.activeInHierarchy;

        internal virtual Vector3 BoxCenter => Vector3.zero;
        internal virtual Vector3 BoxSize => Vector3.one;

        internal virtual bool Segment(out Vector3 p0, out Vector3 p1, out float radius)
        {
            p0 = p1 = Vector3.zero;
            radius = 0f;
            return false;
        }

        // The nearest point of the shape to p (p itself when inside).
        internal Vector3 ClosestPointTo(Vector3 p)
        {
            if (Segment(out Vector3 p0, out Vector3 p1, out float r))
            {
                Vector3 q = ClosestOnSegment(p0, p1, p);
                return (p - q).magnitude <= r ? p : q + (p - q).normalized * r;
            }
            Vector3 local = transform.InverseTransformPoint(p);
            return transform.TransformPoint(new Bounds(BoxCenter, BoxSize).ClosestPoint(local));
        }

        // The entry of a ray (unit direction) into the shape. A ray that starts inside does not hit.
        internal bool RaycastShape(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal)
        {
            distance = float.PositiveInfinity;
            normal = Vector3.zero;
            if (Segment(out Vector3 p0, out Vector3 p1, out float r))
            {
                if ((origin - ClosestOnSegment(p0, p1, origin)).magnitude < r) return false;
                HitSphere(origin, direction, p0, r, ref distance, ref normal);
                HitSphere(origin, direction, p1, r, ref distance, ref normal);
                HitCylinder(origin, direction, p0, p1, r, ref distance, ref normal);
                return !float.IsPositiveInfinity(distance);
            }
            Vector3 lo = transform.InverseTransformPoint(origin);
            Vector3 ld = transform.InverseTransformPoint(origin + direction) - lo;
            var box = new Bounds(BoxCenter, BoxSize);
            if (ld.sqrMagnitude < 1E-12f || !box.IntersectRay(new Ray(lo, ld), out float d) || d < 0f) return false;
            distance = d / ld.magnitude;
            normal = NormalAt(origin + direction * distance);
            return true;
        }

        // The outward normal of the shape at a point on (or near) its surface.
        internal Vector3 NormalAt(Vector3 point)
        {
            if (Segment(out Vector3 p0, out Vector3 p1, out _)) return (point - ClosestOnSegment(p0, p1, point)).normalized;
            Vector3 rel = transform.InverseTransformPoint(point) - BoxCenter, ext = BoxSize * 0.5f, s = transform.lossyScale;
            float fx = Face(rel.x, ext.x), fy = Face(rel.y, ext.y), fz = Face(rel.z, ext.z);
            if (fx == 0f && fy == 0f && fz == 0f) return Vector3.zero;
            Vector3 n = fx >= fy && fx >= fz ? new Vector3(Mathf.Sign(rel.x) * Mathf.Sign(s.x), 0f, 0f)
                : fy >= fz ? new Vector3(0f, Mathf.Sign(rel.y) * Mathf.Sign(s.y), 0f)
                : new Vector3(0f, 0f, Mathf.Sign(rel.z) * Mathf.Sign(s.z));
            return transform.TransformDirection(n).normalized;
        }

        static float Face(float offset, float extent) => extent > 0f ? Mathf.Abs(offset) / extent : 0f;

        internal static Vector3 ClosestOnSegment(Vector3 a, Vector3 b, Vector3 p)
        {
            Vector3 ab = b - a;
            float len2 = ab.sqrMagnitude;
            return len2 < 1E-12f ? a : a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / len2);
        }

        static void HitSphere(Vector3 o, Vector3 d, Vector3 c, float r, ref float best, ref Vector3 normal)
        {
            Vector3 oc = o - c;
            float b = Vector3.Dot(oc, d), disc = b * b - (oc.sqrMagnitude - r * r);
            if (disc < 0f) return;
            float t = -b - MathF.Sqrt(disc);
            if (t < 0f || t >= best) return;
            best = t;
            normal = (o + d * t - c).normalized;
        }

        static void HitCylinder(Vector3 o, Vector3 d, Vector3 p0, Vector3 p1, float r, ref float best, ref Vector3 normal)
        {
            Vector3 axis = p1 - p0;
            float len = axis.magnitude;
            if (len < 1E-6f) return;
            axis /= len;
            Vector3 dp = d - axis * Vector3.Dot(d, axis), op = (o - p0) - axis * Vector3.Dot(o - p0, axis);
            float a = dp.sqrMagnitude, b = Vector3.Dot(op, dp), disc = b * b - a * (op.sqrMagnitude - r * r);
            if (a < 1E-12f || disc < 0f) return;
            float t = (-b - MathF.Sqrt(disc)) / a;
            if (t < 0f || t >= best) return;
            float along = Vector3.Dot(o + d * t - p0, axis);
            if (along < 0f || along > len) return;
            best = t;
            normal = (op + dp * t).normalized;
        }

        static float MaxAbs(float a, float b) => Mathf.Max(Mathf.Abs(a), Mathf.Abs(b));

        internal static float Pick(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

        internal static float MaxAbs(Vector3 v) => Mathf.Max(MaxAbs(v.x, v.y), Mathf.Abs(v.z));

        internal static float MaxAbsExcept(Vector3 v, int axis) => axis == 0 ? MaxAbs(v.y, v.z) : axis == 1 ? MaxAbs(v.x, v.z) : MaxAbs(v.x, v.y);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;

        public Vector3 size { get; set; } = Vector3.one;

        internal override Vector3 BoxCenter => center;
        internal override Vector3 BoxSize => size;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;

        public float radius { get; set; } = 0.5f;

        internal override bool Segment(out Vector3 p0, out Vector3 p1, out float r)
        {
            p0 = p1 = transform.TransformPoint(center);
            r = Mathf.Abs(radius) * MaxAbs(transform.lossyScale);
            return true;
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;

        public float radius { get; set; } = 0.5f;

        public float height { get; set; } = 2f;

        // The axis of the capsule in the object's space: 0 = X, 1 = Y, 2 = Z.
        public int direction { get; set; } = 1;

        internal override bool Segment(out Vector3 p0, out Vector3 p1, out float r)
        {
            Vector3 s = transform.lossyScale;
            int axis = Mathf.Clamp(direction, 0, 2);
            r = Mathf.Abs(radius) * MaxAbsExcept(s, axis);
            float half = Mathf.Max(Mathf.Abs(height * Pick(s, axis)) * 0.5f, r);
            Vector3 along = transform.TransformDirection(axis == 0 ? Vector3.right : axis == 1 ? Vector3.up : Vector3.forward) * (half - r);
            Vector3 c = transform.TransformPoint(center);
            p0 = c - along;
            p1 = c + along;
            return true;
        }
    }

    // The mesh is unknown here, so a MeshCollider is the object's unit box scaled by its transform.
    public class MeshCollider : Collider { }
}
