/*
 * Grappling-hook item. A left click raycasts from the camera and, on a hit, moves the player from
 * the kinematic character motor to a physics Rigidbody tied to the hit point by a SpringJoint. A
 * right click or throwing the item removes the joint and returns control to the motor along with
 * the swing velocity. Update runs input and then the cooldown timer, and LateUpdate draws the rope
 * while hooked. The usable flag, set by OnEquip and cleared by OnThrow, gates all input.
 */
using KinematicCharacterController;
using UnityEngine;

public class grappleGunScript : MonoBehaviour, ICrosshair, IUsable
{
    /// <summary>
    /// Cooldown in seconds after firing. Start copies it into usageTimerMem so Timer can refill it;
    /// a value of 0 or less only logs an error.
    /// </summary>
    public float usageTimer;
    float usageTimerMem;
    public float maxDistance;
    public GameObject hookStart;
    public Vector3 hookedPoint;

    GameObject cam;
    SpringJoint spring;
    GameObject player;
    KinematicCharacterMotor motor;
    /// <summary>
    /// True while the spring joint exists and the Rigidbody, not the motor, moves the player.
    /// </summary>
    public bool isGrapple;
    Rigidbody currentRb;
    LineRenderer lr;

    public LayerMask layer;

    [SerializeField]
    AudioClip[] grappleSounds;
    AudioSource source;

    //BOILERPLATE 

    public bool usable { get; set; }
    public bool isBeingUsed { get; set; }
    public void Usage()
    {
        if (usable)
        {
            // isBeingUsed is set before the raycast, so even a miss starts the cooldown and blocks
            // another shot until Timer clears it.
            if (Input.GetMouseButtonDown(0) && !isBeingUsed && !isGrapple)
            {
                isBeingUsed = true;
                
                // ~layer inverts the mask, so anything within maxDistance except the layers in
                // layer can be hooked.
                if(Physics.Raycast(cam.transform.position, cam.transform.forward, out RaycastHit hit, maxDistance, ~layer))
                {
                    isGrapple = true;
                    hookedPoint = hit.point;
                    spring = player.transform.gameObject.AddComponent<SpringJoint>();
                    spring.autoConfigureConnectedAnchor = false;
                    spring.connectedAnchor = hookedPoint;
                    // The motor's velocity is copied onto the Rigidbody before physics takes over,
                    // so the swing starts with the player's current momentum.
                    var oldVelocity = motor.BaseVelocity;
                    currentRb = player.GetComponent<Rigidbody>();
                    currentRb.velocity = oldVelocity;
                    currentRb.isKinematic = false;
                    currentRb.useGravity = true;
                    currentRb.constraints = RigidbodyConstraints.FreezeRotation;
                    motor.enabled = false;
                    // The disabled motor no longer updates its grounding, so the hook-time value is cleared.
                    motor.GroundingStatus.IsStableOnGround = false;
                    // Rope limits come from the distance between the gun, not the player, and the
                    // hit point. A 10-unit hook gives maxDistance 8 and minDistance 2.5, so the
                    // joint starts pulling the player in at once.
                    var distanceToLerp = Vector3.Distance(transform.position, hookedPoint);
                    spring.maxDistance = distanceToLerp * 0.8f;
                    spring.minDistance = distanceToLerp * 0.25f;
                    spring.spring = 4.5f;
                    spring.damper = 7f;
                    spring.massScale = 4.5f;

                    source.clip = grappleSounds[0];
                    source.Play();
                }
            }

            if (Input.GetMouseButtonDown(1) && isGrapple)
            {
                // Release order: remove the joint, make the Rigidbody kinematic again, snap the
                // motor to where physics left the player, re-enable it, then hand the Rigidbody's
                // velocity back as BaseVelocity. Zeroing both rope points collapses the drawn
                // line.
                Destroy(spring);
                var oldVelocity = currentRb.velocity;
                currentRb.isKinematic = true;
                currentRb.useGravity = false;
                isGrapple = false;
                motor.SetPositionAndRotation(player.transform.position, player.transform.rotation);
                motor.enabled = true;
                lr.SetPosition(0, Vector3.zero);
                lr.SetPosition(1, Vector3.zero);
                motor.BaseVelocity = Vector3.zero;
                motor.BaseVelocity += oldVelocity;

                source.clip = grappleSounds[1];
                source.Play();
            }

            if (isGrapple)
            {
                transform.LookAt(hookedPoint);

                if (Input.GetKey(KeyCode.W))
                {
                    // Steering pushes with a force of 1 along the camera axes on every frame a key
                    // is held.
                    currentRb.AddForce(cam.transform.forward * 1f);
                }
                if (Input.GetKey(KeyCode.A))
                {
                    currentRb.AddForce(-cam.transform.right * 1f);
                }
                if (Input.GetKey(KeyCode.D))
                {
                    currentRb.AddForce(cam.transform.right * 1f);
                }
                if (Input.GetKey(KeyCode.S))
                {
                    currentRb.AddForce(-cam.transform.forward * 1f);
                }

                if (Input.GetAxis("Mouse ScrollWheel") > 0.0f)
                {
                    // Scrolling up shortens maxDistance by 10 units per second; one frame of 0.02
                    // s takes off 0.2.
                    spring.maxDistance -= Time.deltaTime * 10f;
                }
                // Letting out rope is refused while the motor reports stable ground; that status is
                // cleared on hooking because the motor is disabled during the swing.
                if (Input.GetAxis("Mouse ScrollWheel") < 0.0f && !motor.GroundingStatus.IsStableOnGround)
                {
                    spring.maxDistance += Time.deltaTime * 10f;
                }
            }
            else
            {
                // While not hooked, the gun eases back toward its parent's rotation, undoing the
                // LookAt.
                transform.rotation = Quaternion.Slerp(transform.rotation, transform.parent.rotation, Time.deltaTime * 2f);
            }
        }
    }


    //BOILERPLATE 

    // Start is called before the first frame update
    void Start()
    {
        if (usageTimer <= 0)
        {
            Debug.LogError("Usage Timer for Item: ''" + transform.name + "'' Not set!");
        }
        else
        {
            usageTimerMem = usageTimer;
        }
        cam = Camera.main.transform.gameObject;
        player = GameObject.Find("Main Character");
        motor = player.GetComponent<KinematicCharacterMotor>();
        lr = GetComponent<LineRenderer>();
        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        Usage();
        Timer();
    }

    private void LateUpdate()
    {
        if (isGrapple)
        {
            DrawRope();
        }
    }
    /// <summary>
    /// Counts the cooldown down only while isBeingUsed. On reaching zero it refills from
    /// usageTimerMem and allows the next shot.
    /// </summary>
    void Timer()
    {
        if (isBeingUsed)
        {
            usageTimer -= Time.deltaTime;
            if (usageTimer <= 0)
            {
                usageTimer = usageTimerMem;
                isBeingUsed = false;
            }
        }
    }

    public void OnEquip()
    {
        GameManagement.UtilityScript.ContextHint("This is a WIP!");
        usable = true;
    }

    /// <summary>
    /// Repeats the right-click release without the sound, so dropping the gun mid-swing still hands
    /// the player back to the motor.
    /// </summary>
    public void OnThrow()
    {
        usable = false;
        if (isGrapple)
        {
            Destroy(spring);
            var oldVelocity = currentRb.velocity;
            currentRb.isKinematic = true;
            currentRb.useGravity = false;
            isGrapple = false;
            motor.SetPositionAndRotation(player.transform.position, player.transform.rotation);
            motor.enabled = true;
            lr.SetPosition(0, Vector3.zero);
            lr.SetPosition(1, Vector3.zero);
            motor.BaseVelocity = Vector3.zero;
            motor.BaseVelocity += oldVelocity;
        }
    }

    /// <summary>
    /// Called from LateUpdate, so the rope's start follows the hook's final position for the frame.
    /// </summary>
    void DrawRope()
    {
        lr.SetPosition(0, hookStart.transform.position);
        lr.SetPosition(1, hookedPoint);
    }
}
