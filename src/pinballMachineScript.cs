/*
 * Animates two pinball flippers from keyboard input while isActive is true. Start captures each
 * flipper's resting rotation and derives a hit rotation turned 45 degrees about the flipper's
 * local Y axis, with left and right turned in opposite directions. In Update, a key press starts a
 * 0.15 second swing toward the hit rotation, and after that the flipper eases back to rest.
 */
using UnityEngine;

public class pinballMachineScript : MonoBehaviour
{
    public bool isActive;
    [Header("Part Reference")]
    [SerializeField]
    private GameObject leftFlipper;
    public Quaternion leftStartPos;
    public Quaternion leftHitPos;
    bool leftActive;
    float leftTimer;
    [SerializeField]
    private GameObject rightFlipper;
    public Quaternion rightStartPos;
    public Quaternion rightHitPos;
    bool rightActive;
    float rightTimer;
    [SerializeField]
    private Rigidbody ballRb;

    // Start is called before the first frame update
    void Start()
    {
        isActive = true;
        leftStartPos = leftFlipper.transform.rotation;
        leftHitPos = leftStartPos;
        // Multiplying on the right applies the turn in the flipper's own frame, so the hit pose
        // follows however the flipper is placed.
        leftHitPos *= (Quaternion.Euler(0, -45, 0));
        // Swing window in seconds. It counts down only while the flipper is active.
        leftTimer = 0.15f;
        rightStartPos = rightFlipper.transform.rotation;
        rightHitPos = rightStartPos;
        rightHitPos *= (Quaternion.Euler(0, 45, 0));
        rightTimer = 0.15f;
    }

    // Update is called once per frame
    void Update()
    {
        if (isActive)
        {
            // A press during a swing is ignored, so mashing the key cannot extend the 0.15 second
            // window.
            if (Input.GetKeyDown(KeyCode.A) && !leftActive)
            {
                leftActive = true;
            }
            if (leftActive)
            {
                // Each frame Slerp covers deltaTime*24 of the remaining turn. At 60 fps that is
                // 0.4, so a 45 degree gap shrinks to 27 and then to about 16 degrees. Below 24 fps
                // the factor reaches 1, and Slerp, which clamps, snaps straight to the pose.
                leftFlipper.transform.rotation = Quaternion.Slerp(leftFlipper.transform.rotation, leftHitPos, Time.deltaTime * 24);
                leftTimer -= Time.deltaTime;
                if (leftTimer <= 0)
                {
                    // The timer is reset here so the next press gets a full window.
                    leftTimer = 0.15f;
                    leftActive = false;
                }
            } else
            {
                leftFlipper.transform.rotation = Quaternion.Slerp(leftFlipper.transform.rotation, leftStartPos, Time.deltaTime * 24);
            }

            if (Input.GetKeyDown(KeyCode.D) && !rightActive)
            {
                rightActive = true;
            }
            if (rightActive)
            {
                rightFlipper.transform.rotation = Quaternion.Slerp(rightFlipper.transform.rotation, rightHitPos, Time.deltaTime * 24);
                rightTimer -= Time.deltaTime;
                if (rightTimer <= 0)
                {
                    rightTimer = 0.15f;
                    rightActive = false;
                }
            }
            else
            {
                rightFlipper.transform.rotation = Quaternion.Slerp(rightFlipper.transform.rotation, rightStartPos, Time.deltaTime * 24);
            }
        }
    }
}
