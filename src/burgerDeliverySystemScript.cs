using UnityEngine;

public class burgerDeliverySystemScript : MonoBehaviour
{

    public static burgerDeliverySystemScript instance;
    RCC_AICarController carAi;

    driveThruVehicleScript dtvs;
    burgerDeliveryTriggerScript deliveryTrig;
    [SerializeField]
    GameObject carSpawnPosition;
    [SerializeField]
    AudioSource deliveryBell;

    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Spawns a van for this order and keeps its parts. DriveAway uses the most recent van.
    /// </summary>
    public void BeginDelivery() // Called when player presses go button on drivethroughregister
    {
        deliveryBell.Play();
        GameObject van = Instantiate(Resources.Load<GameObject>("Vehicles/Delivery Van"), carSpawnPosition.transform.position, Quaternion.identity);
        deliveryTrig = van.GetComponentInChildren<burgerDeliveryTriggerScript>();
        carAi = van.GetComponent<RCC_AICarController>();
        dtvs = van.GetComponent<driveThruVehicleScript>();

        driveThruOrderTimerScript.instance.StartOrderTimer();
    }

    public void DriveAway() // called from the drivethruvehicle script, resets the ai controller to start driving with the delivery commands
    {

        // The AI controller being off is what holds the van at the window.
        carAi.enabled = true;  //Enabling the AI Controller begins the car's route.
        dtvs.StopHonk();
        
        driveThruOrderTimerScript.instance.ClearOrderTimer();  //If the car drives away while the timer is still ticking then the timer will be set back to it's non-ticking state.

        driveThruRegisterScreenScript.instance.ClearOrder();

        // On the evil farm, every departing van explodes.
        if (burgerFarmManager.instance.isEvilFarm == true)
        {
            deliveryTrig.Explode();
        }

    }

    public void EndDelivery()
    {
        
    }
}
