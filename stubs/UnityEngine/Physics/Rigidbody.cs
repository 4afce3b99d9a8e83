// Stand-in for the Unity engine: Rigidbody with ForceMode, RigidbodyConstraints and CollisionDetectionMode.
// There is no solver: a body keeps the velocity and angular velocity it is given, forces and torques change
// them as Unity's ForceModes do, and nothing moves the transform on its own.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezeRotation = 112
    }

    public enum CollisionDetectionMode { Discrete = 0, ContinuousSpeculative = 3 }

    public class Rigidbody : Component
    {
        [NonSerialized] Vector3 velocityValue;
        [NonSerialized] Vector3 angularVelocityValue;
        float massValue = 1f;

        public Vector3 velocity { get => velocityValue; set => velocityValue = value; }

        public Vector3 angularVelocity { get => angularVelocityValue; set => angularVelocityValue = Constrain(value); }

        public float mass { get => massValue; set => massValue = Mathf.Max(value, 1E-07f); }

        public bool isKinematic { get; set; }

        public bool useGravity { get; set; } = true;

        public float maxAngularVelocity { get; set; } = 7f;

        public RigidbodyConstraints constraints { get; set; }

        public CollisionDetectionMode collisionDetectionMode { get; set; }

        // Forces do nothing to a kinematic body, as in Unity.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            velocityValue += mode switch
            {
                ForceMode.Force => force / massValue * Time.fixedDeltaTime,
                ForceMode.Acceleration => force * Time.fixedDeltaTime,
                ForceMode.Impulse => force / massValue,
                _ => force
            };
        }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            Vector3 change = mode switch
            {
                ForceMode.Force => InverseInertia(torque) * Time.fixedDeltaTime,
                ForceMode.Acceleration => torque * Time.fixedDeltaTime,
                ForceMode.Impulse => InverseInertia(torque),
                _ => torque
            };
            Vector3 w = Constrain(angularVelocityValue + change);
            angularVelocityValue = w.magnitude > maxAngularVelocity ? w.normalized * maxAngularVelocity : w;
        }

        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => AddTorque(transform.TransformDirection(torque), mode);

        // Unity's explosion: the push runs from the centre to the body's centre of mass, applied at the
        // body's nearest point, full at the centre and falling off linearly to nothing at the radius (a
        // radius of 0 pushes with full force at any distance). upwardsModifier moves the centre down.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            List<Collider> colliders = AttachedColliders();
            Vector3 centre = Extent(colliders, out Bounds extent) ? extent.center : transform.position, nearest = centre;
            float distance = colliders.Count == 0 ? Vector3.Distance(centre, explosionPosition) : float.PositiveInfinity;
            foreach (Collider c in colliders)
            {
                Vector3 p = c.ClosestPointTo(explosionPosition);
                float d = Vector3.Distance(p, explosionPosition);
                if (d < distance) { distance = d; nearest = p; }
            }
            if (explosionRadius > 0f && distance > explosionRadius) return;
            float scale = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            Vector3 force = (centre - (explosionPosition - Vector3.up * upwardsModifier)).normalized * (explosionForce * scale);
            AddForce(force, mode);
            AddTorque(Vector3.Cross(nearest - centre, force), mode);
        }

        // The enabled colliders of this body: on its object and the children that have no body of their own.
        internal List<Collider> AttachedColliders()
        {
            var list = new List<Collider>();
            foreach (Collider c in gameObject.GetComponentsInChildren<Collider>())
                if (c.InWorld && c.attachedRigidbody == this) list.Add(c);
            return list;
        }

        static bool Extent(List<Collider> colliders, out Bounds b)
        {
            b = default;
            if (colliders.Count == 0) return false;
            b = colliders[0].bounds;
            foreach (Collider c in colliders) b.Encapsulate(c.bounds);
            return true;
        }

        // The inertia of a solid box the size of the body's colliders' world bounds (a unit inertia
        // without colliders), about the world axes.
        Vector3 InverseInertia(Vector3 torque)
        {
            Vector3 inertia = Vector3.one;
            if (Extent(AttachedColliders(), out Bounds b))
            {
                Vector3 s = b.size;
                inertia = new Vector3(s.y * s.y + s.z * s.z, s.x * s.x + s.z * s.z, s.x * s.x + s.y * s.y) * (massValue / 12f);
            }
            return new Vector3(Div(torque.x, inertia.x), Div(torque.y, inertia.y), Div(torque.z, inertia.z));
        }

        static float Div(float a, float b) => b > 1E-12f ? a / b : 0f;

        // Frozen rotation axes (the body's own) keep no angular velocity.
        Vector3 Constrain(Vector3 w)
        {
            if ((constraints & RigidbodyConstraints.FreezeRotation) == 0 || gameObject == null) return w;
            Vector3 local = transform.InverseTransformDirection(w);
            if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) local.x = 0f;
            if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) local.y = 0f;
            if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) local.z = 0f;
            return transform.TransformDirection(local);
        }
    }
}
