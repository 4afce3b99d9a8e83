/*
 * Holds one diner plate at a time. A plate that collides with the board is made kinematic, marked
 * ready for food, loses its crosshair component, and is slerped onto platePosition for a short
 * time. ReleasePlate reverses these changes so the plate can be picked up again. instance, set in
 * Awake, points to the most recently awakened board.
 */
using UnityEngine;

public class plateAssemblyBoardScript : MonoBehaviour
{
    [SerializeField] private GameObject platePosition;

    [SerializeField] private GameObject currentPlate;
    public bool hasPlate = false;

    public static plateAssemblyBoardScript instance;

    private float lerpTimer;
    private bool isLerp;
    // Start is called before the first frame update
    void Start()
    {
        // The first pull lasts 0.35 s; Update resets the timer to 0.30 s, so every later pull is
        // shorter.
        this.lerpTimer = .35f;
        
    }

    private void Awake()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (this.isLerp)
        {
            this.currentPlate.transform.position = Vector3.Slerp(this.currentPlate.transform.position, this.platePosition.transform.position, Time.deltaTime * 10f);
            this.currentPlate.transform.rotation = Quaternion.Slerp(this.currentPlate.transform.rotation, this.platePosition.transform.rotation, Time.deltaTime * 10f);

            this.lerpTimer -= Time.deltaTime;
        }

        // This check runs every frame, but after the reset the timer stays positive until the next
        // pull counts it down.
        if(this.lerpTimer <= 0)
        {
            this.isLerp = false;
            this.lerpTimer = .30f;
        }
    }

    private void OnCollisionEnter(Collision c)
    {
        if (this.hasPlate == false)
        {
            dinerPlateScript plate = c.transform.GetComponent<dinerPlateScript>();

            if (plate != null)
            {
                // The plate stays untagged while it sits on the board; ReleasePlate restores the
                // "Equippable" tag.
                c.transform.tag = "Untagged";

                plate.readyForFood = true;
                this.currentPlate = c.transform.gameObject;

                Rigidbody body;
                body = c.transform.GetComponent<Rigidbody>();
                body.isKinematic = true;
                body.useGravity = false;

                this.isLerp = true;
                this.hasPlate = true;

                // ReleasePlate adds a new crosshair component to replace the one removed here.
                Destroy(currentPlate.transform.GetComponent<standaloneICrosshairScript>());
            }
        }
    }
    public void ReleasePlate()
    {
        // Needs a plate on the board: if currentPlate is null, this line throws.
        dinerPlateScript plateScript = this.currentPlate.transform.GetComponent<dinerPlateScript>();
        this.currentPlate.transform.gameObject.AddComponent<standaloneICrosshairScript>();
        plateScript.readyForFood = false;
        this.currentPlate.transform.tag = "Equippable";
        this.hasPlate = false;
        this.currentPlate = null;
    }
}
