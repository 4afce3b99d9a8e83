// Stand-in for the Unity engine: Joint and SpringJoint, kept as state (there is no solver to pull the body).
namespace UnityEngine
{
    [RequireComponent(typeof(Rigidbody))]
    public class Joint : Component
    {
        public bool autoConfigureConnectedAnchor { get; set; } = true;

        public Vector3 connectedAnchor { get; set; } = Vector3.zero;

        public float massScale { get; set; } = 1f;
    }

    public class SpringJoint : Joint
    {
        public float spring { get; set; } = 10f;

        public float damper { get; set; } = 0.2f;

        public float minDistance { get; set; }

        public float maxDistance { get; set; }
    }
}
