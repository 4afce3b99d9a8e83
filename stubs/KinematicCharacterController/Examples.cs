// Replacement for the Kinematic Character Controller package: its example player, character
// controller and camera, with the members the game added to them (instance, isCaffeinated,
// caffeineTimer, isBrainwashed) as plain fields. Settings are kept; nothing moves the character.
using UnityEngine;

namespace KinematicCharacterController.Examples
{
    public class ExamplePlayer : MonoBehaviour
    {
    }

    public class ExampleCharacterController : MonoBehaviour
    {
        public static ExampleCharacterController instance;

        public float MaxStableMoveSpeed = 10f;
        public bool isCaffeinated;
        public float caffeineTimer;
        public bool isBrainwashed;

        void Awake() => instance = this;
    }

    public class ExampleCharacterCamera : MonoBehaviour
    {
        public static ExampleCharacterCamera instance;

        public bool InvertX;
        public bool InvertY;
        public float RotationSpeed = 1f;

        void Awake() => instance = this;
    }
}
