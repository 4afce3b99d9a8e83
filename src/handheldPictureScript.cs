/*
 * A held picture that, on a left click or the device's Action3 release, sticks itself to the
 * surface the camera is pointing at. Update refreshes the device and polls Usage every frame, and
 * nothing happens while an equip is in progress.
 */
using InControl;
using UnityEngine;

public class handheldPictureScript : MonoBehaviour, IUsable
{
    private InputDevice id;
    private AudioSource source;

    public bool usable { get; set; }
    public bool isBeingUsed { get; set; }

    public void OnEquip()
    {
        usable = true;
    }

    public void OnThrow()
    {
        usable = false;
    }

    public void Usage()
    {
        if (Input.GetMouseButtonDown(0) || id.Action3.WasReleased)
        {
            if (usable == true)
            {
                if (newPlayerInteraction.instance.isEquipFromInventory == false && newPlayerInteraction.instance.isEquipping == false)
                {
                    // Only a hit within 3 units pins the picture. It becomes kinematic, its
                    // forward axis turns to the surface normal, and it is parented to the hit
                    // object so it follows that object. A resulting Y angle of exactly 180 resets
                    // all angles to zero.
                    if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out RaycastHit hit, 3))
                    {
                        newPlayerInteraction.instance.UseItem();
                        transform.position = hit.point;
                        transform.rotation = Quaternion.identity;
                        var rb = transform.GetComponent<Rigidbody>();
                        rb.useGravity = false;
                        rb.isKinematic = true;
                        transform.rotation = Quaternion.FromToRotation(Vector3.forward, hit.normal);
                        usable = false;
                        GetComponent<BoxCollider>().enabled = true;
                        transform.gameObject.layer = 28;
                        transform.parent = hit.transform;
                        print(transform.eulerAngles);

                        if(transform.eulerAngles.y == 180f)
                        {
                            transform.eulerAngles = Vector3.zero;
                        }
                        
                        source.Play();
                    }
                }
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        source = GetComponent<AudioSource>();
        // Random.Range with integers excludes the upper bound, so each part is 1 to 49; for
        // example, 7 and 23 give "Camera Picture723".
        transform.name = "Camera Picture" + Random.Range(1, 50) + Random.Range(1, 50);
    }

    // Update is called once per frame
    void Update()
    {
        id = InputManager.ActiveDevice;
        Usage();
    }
}
