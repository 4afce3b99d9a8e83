/*
 * Publishes a static instance and a per-frame noise value for the player, which is zero when the
 * player is airborne or still.
 */
using UnityEngine;

public class playerVisibilityScript : MonoBehaviour
{
    public bool canBeSeen;
    public float playerLightLevel;
    public float playerNoiseLevel;

    private KinematicCharacterController.KinematicCharacterMotor motor;

    public static playerVisibilityScript instance;

    #region MonoBehaviors
    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        motor = GetComponent<KinematicCharacterController.KinematicCharacterMotor>();
    }

    private void Update()
    {
        HandleNoise();
    }
    #endregion

    #region Noise Functions
    void HandleNoise()
    {
        if (motor.GroundingStatus.FoundAnyGround == true)
        {
            // While grounded and moving, noise is half the squared speed; for example, a speed of
            // 4 gives 16 / 2 = 8.
            if (motor.Velocity.sqrMagnitude <= 0)
            {
                playerNoiseLevel = 0;
            }
            if (motor.Velocity.sqrMagnitude > 0)
            {
                playerNoiseLevel = motor.Velocity.sqrMagnitude / 2;
            }
        }
        else
        {
            playerNoiseLevel = 0;
        }
    }
    #endregion
}
