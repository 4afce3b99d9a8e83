/*
 * Lets the player get into a vehicle through Interact and out of it with the E key. Getting in
 * hides the player object, shows the vehicle camera, starts the engine, turns on the headlights
 * and briefly fades the interior light. Getting out reverses this and places the character at the
 * Get Out Position object. canEnterExit is cleared on each change and restored 0.5 seconds later,
 * so a swap cannot be reversed within that time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using KinematicCharacterController;
using GameManagement;

public class newVehicleScript : MonoBehaviour, IInteractive
{
    public static newVehicleScript instance;

    GameObject getOutPosition;

    RCC_CarControllerV3 rcc;
    [SerializeField] GameObject rcc_camera;
    GameObject player;
    Rigidbody rcc_rigid;

    [SerializeField] GameObject[] headlights;
    Light interiorLight;

    public bool isInVehicle;
    bool canEnterExit;

    public bool doorIsBlocked;

    /// <summary>
    /// Only the first instance survives; a later one destroys its whole root object, not just this
    /// component.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(transform.root.gameObject);
        }
    }

    public void Interact()
    {
        if (!isInVehicle && canEnterExit)
        {
            EnterVehicle();
        }
    }

    void EnterVehicle()
    {
        canEnterExit = false;
        isInVehicle = true;

        rcc_camera.SetActive(true);
        // Saved before the player, and with it the "Camera" SaveInventory looks up, is hidden.
        progressManager.instance.SaveInventory();
        player.SetActive(false);
        rcc.StartEngine();
        rcc.canControl = true;
        interiorLight.enabled = true;

        StartCoroutine(LightTimer());
        StartCoroutine(EnterExitDelay());

        foreach(GameObject headlight in headlights)
        {
            headlight.SetActive(true);
        }
        // Stores the in-vehicle state as 1; ExitVehicle sets 0 but does not save.
        progressManager.instance.inVehicle = 1;
    }

    void ExitVehicle()
    {
        canEnterExit = false;
        isInVehicle = false;

        rcc_camera.SetActive(false);
        player.SetActive(true);
        rcc.KillEngine();
        rcc.canControl = false;
        interiorLight.enabled = false;
        StartCoroutine(EnterExitDelay());
        // Moves the character through its motor, once the player object is active again.
        player.GetComponentInChildren<KinematicCharacterMotor>().SetPosition(getOutPosition.transform.position, true);
        foreach(GameObject headlight in headlights)
        {
            headlight.SetActive(false);
        }
        progressManager.instance.inVehicle = 0;
    }

    void Start()
    {
        // Scene objects are found by exact name, so renaming Player, Get Out Position or First
        // Time Interior Light breaks these lookups.
        interiorLight = GameObject.Find("First Time Interior Light").GetComponent<Light>();
            
        rcc_rigid = GetComponentInParent<Rigidbody>();
        player = GameObject.Find("Player");
        rcc = GetComponentInParent<RCC_CarControllerV3>();
        rcc_camera.SetActive(false);
        rcc.KillEngine();
        rcc.canControl = false;
        canEnterExit = true;
        getOutPosition = GameObject.Find("Get Out Position");
        interiorLight.intensity = 0;
        
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E) && canEnterExit)
        {
            // Getting out needs the player inside and a squared speed under 5, which is a speed
            // below about 2.24 units per second.
            if(rcc_rigid.velocity.sqrMagnitude < 5 && isInVehicle)
            {
                if(doorIsBlocked == false)
                {
                    ExitVehicle();
                }
                else
                {
                    // A blocked door keeps the player inside and only shows a hint.
                    UtilityScript.ContextHint("The door is blocked! Park elsewhere");
                }
            }
        }
    }

    /// <summary>
    /// Starts at 1.25 and drops by 0.05 every 0.05 seconds, so the light fades out in about 25
    /// steps, roughly 1.25 seconds, and then the coroutine ends.
    /// </summary>
    IEnumerator LightTimer()
    {
        interiorLight.intensity = 1.25f;

        while (true)
        {
            yield return new WaitForSeconds(.05f);
            if(interiorLight.intensity <= 0)
            {
                break;
            }
            interiorLight.intensity -= 0.05f;
        }
    }

    IEnumerator EnterExitDelay()
    {
        yield return new WaitForSeconds(.5f);
        canEnterExit = true;
    }
}
