// Replacement for the Kinematic Character Controller package: the character motor. There is no
// character physics here: the motor keeps the velocity it is given and the grounding report the
// host sets, and SetPosition / SetPositionAndRotation move the transform at once. The game's
// added static `instance` is the last motor to wake.
using UnityEngine;

namespace KinematicCharacterController
{
    public struct CharacterGroundingReport
    {
        public bool FoundAnyGround;
        public bool IsStableOnGround;
    }

    public class KinematicCharacterMotor : MonoBehaviour
    {
        public static KinematicCharacterMotor instance;

        public Vector3 BaseVelocity;
        public CharacterGroundingReport GroundingStatus;

        // The motor's velocity: its own, as it stands on nothing that moves.
        public Vector3 Velocity => BaseVelocity;

        void Awake() => instance = this;

        public void SetPosition(Vector3 position, bool bypassInterpolation = true) => transform.position = position;

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation, bool bypassInterpolation = true)
        {
            transform.position = position;
            transform.rotation = rotation;
        }
    }
}
