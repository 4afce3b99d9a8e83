/*
 * Runs the player's swimming by handing movement from the kinematic character motor to a physics
 * rigidbody and back again. StartSwimming turns off the motor and footsteps and starts the
 * rigidbody at half the motor's last velocity. StopSwimming restores the motor and launches it
 * along the camera, adding twice the last rigidbody velocity. Each frame, Update plays stroke
 * sounds while moving, and the externally set submerged flag drives ambience, bubbles and a small
 * drift force. LateUpdate records the velocities that the next switch between modes reads.
 */
using KinematicCharacterController;
using UnityEngine;

public class swimmingScript : MonoBehaviour {

    public static swimmingScript instance;

    public bool isSwimming;

    [SerializeField]
    private KinematicCharacterMotor motor;
    [SerializeField]
    private Rigidbody rb;

    /// <summary>
    /// Half of the motor velocity from the last LateUpdate, which StartSwimming uses as the
    /// rigidbody's starting velocity.
    /// </summary>
    private Vector3 lastVelocity;
    /// <summary>
    /// Rigidbody velocity from the last LateUpdate while swimming; StopSwimming doubles it into the
    /// exit launch.
    /// </summary>
    private Vector3 lastSwimVelocity;

    [SerializeField]
    private AudioClip[] swimSounds;
    [SerializeField]
    private AudioClip[] submergeSounds;
    [SerializeField]
    private AudioClip[] emergeSounds;

    [SerializeField]
    private AudioSource waterAmbience;
    [SerializeField]
    private AudioSource submerganceSource;
    [SerializeField]
    private AudioSource emergenceSource;
    [SerializeField]
    private AudioSource swimSource;

    /// <summary>
    /// Seconds left until the next stroke sound; it is reset to 1.5 each time one plays.
    /// </summary>
    private float swimTimer;

    [SerializeField]
    private playerFootstepScript footSteps;

    [SerializeField]
    private ParticleSystem bubbles;

    public bool submerged;

    void Awake()
    {
        //Create instance
        instance = this;
    }

    void Start()
    {
        // Stops physics from tipping the player body over while the rigidbody is driving it.
        rb.constraints = RigidbodyConstraints.FreezeRotation;

        swimTimer = 1.5f;
    }

    // Update is called once per frame
    void Update ()
    {

        if (isSwimming)
        {
            // A sqrMagnitude above 1 means a speed above 1 unit per second, so strokes play only
            // while the player is actually moving.
            if (rb.velocity.sqrMagnitude > 1)
            {
                if (!Input.GetKey(KeyCode.LeftShift))
                {
                    
                    swimTimer -= Time.deltaTime;
                } else
                {
                    // Counting down twice as fast gives a stroke every 0.75 seconds instead of
                    // every 1.5 while Shift is held.
                    swimTimer -= (Time.deltaTime * 2); //faster timer if sprinting
                }

                if (swimTimer <= 0)
                {
                    swimTimer = 1.5f;
                    swimSource.clip = swimSounds[Random.Range(0, swimSounds.Length)];
                    swimSource.Play();
                }
            }
        }

        else
        {
            // Outside swimming, this reasserts on every frame that the motor owns movement, with a
            // kinematic rigidbody and no gravity.
            motor.enabled = true;
            rb.isKinematic = true;
            rb.useGravity = false;
        }


        //
        // START OF UNDERWATER GRAVITY SIMULATION
        //

        if (submerged)
        {
            //handle water ambience
            if (!waterAmbience.isPlaying)
            {
                waterAmbience.Play();
            }

            //handle bubbles
            if (!bubbles.isPlaying)
            {
                bubbles.Play();
            }

            //postive gravity if not moving
            if (rb.velocity.sqrMagnitude <= 1)
            {
                // A weak upward push each frame lifts a nearly still submerged body toward the
                // surface.
                rb.AddForce(Vector3.up * .5f);
            }
        }

        else
        {
            //kill water ambience
            if (waterAmbience.isPlaying)
            {
                waterAmbience.Stop();
            }

            //kill bubbles
            if (bubbles.isPlaying)
            {
                bubbles.Stop();
            }

            //negative gravity if not moving
            if (rb.velocity.sqrMagnitude <= 1)
            {
                // Above the surface, a nearly still body is pushed down with one tenth of the
                // underwater lift.
                rb.AddForce(-Vector3.up * .05f);
            }
        }

        //
        // END OF UNDERWATER GRAVITY SIMULATION
        //
    }

    void LateUpdate()
    {
        // Halving here means a player who enters the water at 10 units per second starts swimming
        // at 5.
        lastVelocity = motor.Velocity / 2;
        if (isSwimming)
        {
            lastSwimVelocity = rb.velocity;
        }
    }

    public void StartSwimming()
    {
        footSteps.enabled = false;
        isSwimming = true;
        // The rigidbody takes over from the motor until StopSwimming.
        motor.enabled = false;
        rb.isKinematic = false;
        rb.velocity = (lastVelocity);
        if (!submerganceSource.isPlaying)
        {
            submerganceSource.clip = submergeSounds[Random.Range(0, submergeSounds.Length)];
            submerganceSource.Play();
        }
    }

    public void StopSwimming()
    {
        footSteps.enabled = true;
        isSwimming = false;
        motor.enabled = true;
        // Moves the re-enabled motor to wherever the rigidbody left the transform, skipping
        // interpolation.
        motor.SetPositionAndRotation(transform.position, transform.rotation, true);
        rb.velocity = Vector3.zero;
        motor.BaseVelocity = Vector3.zero;
        // The exit launch is 8 units along camera forward plus 1 along camera up; with a last swim
        // velocity of (0,2,0), a further (0,4,0) is added on top.
        motor.BaseVelocity += (Camera.main.transform.forward * 8.0f) + Camera.main.transform.up;

        //add the last swim velocity to the motor velocity
        motor.BaseVelocity += (lastSwimVelocity * 2.0f);

        // The clip is swapped only while the source is idle, so an emerge sound that is already
        // playing is not cut off.
        if(!emergenceSource.isPlaying)
        {
            emergenceSource.clip = emergeSounds[Random.Range(0, emergeSounds.Length)];
            emergenceSource.Play();
        }
    }

    public void PlaySubmerge()
    {
        submerganceSource.clip = submergeSounds[Random.Range(0, submergeSounds.Length)];
        submerganceSource.Play();
    }

    public void PlayEmerge()
    {
        submerganceSource.clip = emergeSounds[Random.Range(0, emergeSounds.Length)];
        submerganceSource.Play();
    }

}
