/*
 * Plays surface-dependent footstep, jump and landing sounds for a character driven by a
 * KinematicCharacterMotor, and sets a falling-wind volume while airborne. Each frame, Update sorts
 * the motor's squared speed into a crouch, walk or run band and counts a step timer down. When the
 * timer runs out, it plays a random clip for the current gait and surface. Update then calls
 * RaycastGround, which probes beneath the character to refresh isGrounded and the surface
 * material. On the frame that grounded state changes, RaycastGround plays a jump or landing clip.
 */
using UnityEngine;
using KinematicCharacterController;

public class playerFootstepScript : MonoBehaviour
{
    /// <summary>
    /// Source of the velocity that picks the gait band, the step rate and the wind volume; it is
    /// fetched from the same GameObject in Start.
    /// </summary>
    KinematicCharacterMotor kcc;
    /// <summary>
    /// Written only by RaycastGround, which runs after Update has read it, so Update always acts on
    /// the previous frame's probe.
    /// </summary>
    public bool isGrounded;
    [Header("Footstep Information")]
    public float stepLength;
    /// <summary>
    /// Value stepLength is reset to. Update overwrites it every frame with 0.49 or 0.6, so the
    /// inspector value of stepLength only times the first step.
    /// </summary>
    float stepLengthMem;
    public bool isWalking;
    public bool isRunning;
    public bool isCrouching;
    /// <summary>
    /// Remembers the last probe result so jump and landing clips fire once per change of state
    /// rather than every frame.
    /// </summary>
    bool isAirborn;
    float airbornCheckTimer; float airbornCheckTimerMem;
    [SerializeField] AudioSource fallingWind;

    /// <summary>
    /// Physics material of the collider last hit by the ground probe; it keeps that value while
    /// airborne, so a jump sound uses the surface just left.
    /// </summary>
    [SerializeField][Header("Debug Info")] private PhysicMaterial currentMaterial;
    [SerializeField] AudioSource footstepSource;
    
    /// <summary>
    /// Each set that can be picked for a matched surface must hold at least one clip, since the
    /// index comes from Random.Range(0, Length).
    /// </summary>
    [SerializeField][Header("Footstep Sets")] AudioClip[] concreteWalk;
    [SerializeField] AudioClip[] concreteRun;
    [SerializeField] AudioClip[] wetWalk;
    [SerializeField] AudioClip[] wetRun;
    [SerializeField] AudioClip[] woodWalk;
    [SerializeField] AudioClip[] woodRun;
    [SerializeField] AudioClip[] metalWalk;
    [SerializeField] AudioClip[] metalRun;
    [SerializeField] AudioClip[] sloshWalk;
    [SerializeField] AudioClip[] sloshRun;
    [SerializeField] AudioClip[] snowWalk;
    [SerializeField] AudioClip[] snowRun;

    [SerializeField][Header("Jump and Land Sounds")] AudioClip[] concreteJump;
    [SerializeField] AudioClip[] wetJump;
    [SerializeField] AudioClip[] woodJump;
    [SerializeField] AudioClip[] metalJump;
    [SerializeField] AudioClip[] sloshJump;
    [SerializeField] AudioClip[] snowJump;
    [SerializeField][Space]
    AudioClip[] concreteLand;
    [SerializeField] AudioClip[] wetLand;
    [SerializeField] AudioClip[] woodLand;
    [SerializeField] AudioClip[] metalLand;
    [SerializeField] AudioClip[] sloshLand;
    [SerializeField] AudioClip[] snowLand;

    [SerializeField][Header("Crouch Variations")] AudioClip[] concreteCrouch;
    [SerializeField] AudioClip[] wetCrouch;
    [SerializeField] AudioClip[] woodCrouch;
    [SerializeField] AudioClip[] metalCrouch;
    [SerializeField] AudioClip[] sloshCrouch;
    [SerializeField] AudioClip[] snowCrouch;

    // Start is called before the first frame update
    void Start()
    {
        // Keeps the inspector step length so the first step has a reset value before Update
        // replaces it.
        stepLengthMem = stepLength;
        kcc = GetComponent<KinematicCharacterMotor>();
        currentMaterial = null;
        airbornCheckTimer = 0.15f;
        airbornCheckTimerMem = airbornCheckTimer;
        currentMaterial = null;
    }

    // Update is called once per frame
    void Update()
    {
        
        if (isGrounded == true)
        {
            fallingWind.volume = 0f;
            // A squared speed of 0.5 is about 0.71 units per second; below that, the character
            // counts as standing still.
            if (kcc.Velocity.sqrMagnitude > 0.5f)
        {
            // Squared speed under 8, about 2.83 units per second, counts as crouching. The band
            // from 8 to 12 matches no gait, so the flags from the previous frame stay set and the
            // timer pauses.
            if (kcc.Velocity.sqrMagnitude < 8f)
            {
                isWalking = false;
                isRunning = false;
                isCrouching = true;
                stepLength -= Time.deltaTime;
            }
            // Walking covers squared speeds above 12 and below 30, about 3.46 to 5.48 units per
            // second.
            if (kcc.Velocity.sqrMagnitude > 12f)
            {
                if (kcc.Velocity.sqrMagnitude < 30f)
                {
                    isWalking = true;
                    isRunning = false;
                    isCrouching = false;
                    stepLength -= Time.deltaTime;
                }
            }
            if (kcc.Velocity.sqrMagnitude >= 30f)
            {
                isWalking = false;
                isRunning = true;
                isCrouching = false;
                // Running drains the timer 1.5 times as fast. With the 0.49 reset, a run step
                // plays about every 0.33 s, against 0.6 s for walking.
                stepLength -= Time.deltaTime*1.5f;
            }
            // The timer is reset before the clip is chosen. At most one step sound plays per
            // frame, whatever the overshoot.
            if (stepLength <= 0)
            {
                stepLength = stepLengthMem;
                if (isWalking == true)
                {
                  
                   
                   // A new random pitch between 0.9 and 1.1 is set on the shared source before
                   // each clip, so repeated clips vary slightly.
                   footstepSource.pitch = Random.Range(0.9f, 1.1f);
                    
                    // Surfaces are told apart only by exact material name, including the "
                    // (Instance)" suffix. A name that matches none of the six plays no clip,
                    // though the timer still resets.
                    if(currentMaterial.name  == "Surface_Concrete (Instance)")
                    {
                        
                        footstepSource.PlayOneShot(concreteWalk[Random.Range(0, concreteWalk.Length)]);
                    }

                    if(currentMaterial.name == "Surface_Wet (Instance)")
                    {
                        footstepSource.PlayOneShot(wetWalk[Random.Range(0, wetWalk.Length)]);
                    }

                    if(currentMaterial.name == "Surface_Wood (Instance)")
                    {
                        footstepSource.PlayOneShot(woodWalk[Random.Range(0, woodWalk.Length)]);
                    }

                    if(currentMaterial.name == "Surface_Metal (Instance)")
                    {
                        footstepSource.PlayOneShot(metalWalk[Random.Range(0, metalWalk.Length)]);
                    }

                    if(currentMaterial.name == "Surface_Slosh (Instance)")
                    {
                        footstepSource.PlayOneShot(sloshWalk[Random.Range(0, sloshWalk.Length)]);
                    }
                    if(currentMaterial.name == "Surface_Snow (Instance)")
                    {
                        footstepSource.PlayOneShot(snowWalk[Random.Range(0, snowWalk.Length)]);
                    }
                    
                }
                // Same surface lookup as walking, using the run sets.
                if (isRunning == true)
                {
                    footstepSource.pitch = Random.Range(0.9f, 1.1f);
                    
                    if(currentMaterial.name  == "Surface_Concrete (Instance)")
                    {
                        
                        footstepSource.PlayOneShot(concreteRun[Random.Range(0, concreteRun.Length)]);
                    }

                    if(currentMaterial.name == "Surface_Wet (Instance)")
                    {
                        footstepSource.PlayOneShot(wetRun[Random.Range(0, wetRun.Length)]);
                    }

                    if(currentMaterial.name == "Surface_Wood (Instance)")
                    {
                        footstepSource.PlayOneShot(woodRun[Random.Range(0, woodRun.Length)]);
                    }

                    if(currentMaterial.name =="Surface_Metal (Instance)")
                    {
                        footstepSource.PlayOneShot(metalRun[Random.Range(0, metalRun.Length)]);
                    }

                    if(currentMaterial.name == "Surface_Slosh (Instance)")
                    {
                        footstepSource.PlayOneShot(sloshRun[Random.Range(0, sloshRun.Length)]);
                    }

                    if(currentMaterial.name == "Surface_Snow (Instance)")
                    {
                        footstepSource.PlayOneShot(snowRun[Random.Range(0,snowRun.Length)]);
                    }
                }
                // Same surface lookup again, using the crouch sets for the slow band.
                if (isCrouching == true)
                {
                    footstepSource.pitch = Random.Range(0.9f, 1.1f);

                    if(currentMaterial.name  == "Surface_Concrete (Instance)")
                    {
                        
                        footstepSource.PlayOneShot(concreteCrouch[Random.Range(0, concreteCrouch.Length)]);
                    }

                    if(currentMaterial.name == "Surface_Wet (Instance)")
                    {
                        footstepSource.PlayOneShot(wetCrouch[Random.Range(0, wetCrouch.Length)]);
                    }

                    if(currentMaterial.name == "Surface_Wood (Instance)")
                    {
                        footstepSource.PlayOneShot(woodCrouch[Random.Range(0, woodCrouch.Length)]);
                    }

                    if(currentMaterial.name =="Surface_Metal (Instance)")
                    {
                        footstepSource.PlayOneShot(metalCrouch[Random.Range(0, metalCrouch.Length)]);
                    }

                    if(currentMaterial.name == "Surface_Slosh (Instance)")
                    {
                        footstepSource.PlayOneShot(sloshCrouch[Random.Range(0, sloshCrouch.Length)]);
                    }

                    if(currentMaterial.name == "Surface_Snow (Instance)")
                    {
                        footstepSource.PlayOneShot(snowCrouch[Random.Range(0,snowCrouch.Length)]);
                    }
                }
              
            }
            }
        else
        {
            // Below the movement threshold all gait flags clear, so a later step does not reuse a
            // stale gait.
            isWalking = false; isRunning = false; isCrouching = false;
        }
        // Only an exact zero speed resets the timer, so the first step after stopping waits a full
        // interval.
        if (kcc.Velocity.sqrMagnitude <=0)
        {
            stepLength = stepLengthMem;
        }
        }
        
        else
        {
            // Wind volume grows with squared speed. For example, 50 units per second gives 2500 /
            // 5000 = 0.5, and about 70.7 units per second reaches 1.
            fallingWind.volume = kcc.Velocity.sqrMagnitude / 5000f;
        }
        // The probe runs after the gait logic, so this frame's grounded result takes effect next
        // frame.
        RaycastGround();

        // Setting the reset value after the probe means a run that continues uses the shorter
        // interval on its next reset.
        if (isRunning == true)
        {
            stepLengthMem = 0.49f;
        }
        else
        {
            stepLengthMem = 0.6f;
        }
    }

    /// <summary>
    /// Casts a 0.5-unit ray from the object's position along its local down axis. A hit marks the
    /// character as grounded and records the surface. A miss marks it airborne. Each change of
    /// state plays one landing or jump clip.
    /// </summary>
    void RaycastGround()
    {
        
        // Draws the probe in the Scene view for half a second, matching the ray's length.
        Debug.DrawRay(transform.position, -transform.up * 0.5f, Color.red, 0.5f);
        RaycastHit hit;
        if (Physics.Raycast(transform.position, -transform.up, out hit, 0.5f))
        {
            isGrounded = true;
            // Read on every hit, so walking onto a new surface changes the clip set on the next
            // step.
            currentMaterial = hit.collider.material;
            
            // Only the first hit after a miss plays a landing clip; continuous contact plays
            // nothing here.
            if (isAirborn == true)
            {
                isAirborn = false;
                //PLAY THE AUDIO OF LAND UPON COMING DOWN, RANDOM PITCH

                footstepSource.pitch = Random.Range(0.9f, 1.1f);
                if (currentMaterial.name == "Surface_Concrete (Instance)")
                {
                    footstepSource.PlayOneShot(concreteLand[Random.Range(0, concreteLand.Length)]);
                }

                if (currentMaterial.name == "Surface_Wet (Instance)")
                {
                    footstepSource.PlayOneShot(wetLand[Random.Range(0, wetLand.Length)]);
                }

                if (currentMaterial.name == "Surface_Wood (Instance)")
                {
                    footstepSource.PlayOneShot(woodLand[Random.Range(0, woodLand.Length)]);
                }

                if (currentMaterial.name == "Surface_Metal (Instance)")
                {
                    footstepSource.PlayOneShot(metalLand[Random.Range(0, metalLand.Length)]);
                    
                }

                if (currentMaterial.name == "Surface_Slosh (Instance)")
                {
                    footstepSource.PlayOneShot(sloshLand[Random.Range(0, sloshLand.Length)]);
                }

                if (currentMaterial.name == "Surface_Snow (Instance)")
                {
                    footstepSource.PlayOneShot(snowLand[Random.Range(0, snowLand.Length)]);
                }
            }


        }
        else
            
        {
            // Any frame the ray misses counts as airborne, including a step off a ledge. isAirborn
            // starts false, so a first-frame miss also plays a jump clip.
            isGrounded = false;
            //PLAY THE AUDIO OF JUMPING HERE
            if (isAirborn == false)
            {
                // The flag is set before the null check, so the state still flips to airborne even
                // when no clip can play.
                isAirborn = true;
                footstepSource.pitch = Random.Range(0.9f, 1.1f);

                // If the ray has never hit, currentMaterial is still null here and no clip plays.
                if (currentMaterial == null) return;
                if (currentMaterial.name == "Surface_Concrete (Instance)")
                {
                    footstepSource.PlayOneShot(concreteJump[Random.Range(0, concreteJump.Length)]);
                }

                if (currentMaterial.name == "Surface_Wet (Instance)")
                {
                    footstepSource.PlayOneShot(wetJump[Random.Range(0, wetJump.Length)]);
                }

                if (currentMaterial.name == "Surface_Wood (Instance)")
                {
                    footstepSource.PlayOneShot(woodJump[Random.Range(0, woodJump.Length)]);
                }

                if (currentMaterial.name == "Surface_Metal (Instance)")
                {
                    footstepSource.PlayOneShot(metalJump[Random.Range(0, metalJump.Length)]);

                }

                if (currentMaterial.name == "Surface_Slosh (Instance)")
                {
                    footstepSource.PlayOneShot(sloshJump[Random.Range(0, sloshJump.Length)]);
                }

                if (currentMaterial.name == "Surface_Snow (Instance)")
                {
                    footstepSource.PlayOneShot(snowJump[Random.Range(0, snowJump.Length)]);
                }
            }
            
        }

    }
    
}
