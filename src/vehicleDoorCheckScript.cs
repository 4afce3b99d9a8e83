/*
 * Each frame casts a two-unit ray along the object's negative right axis and copies whether it hit
 * anything into its own flag and into the vehicle's doorIsBlocked.
 */
using UnityEngine;

public class vehicleDoorCheckScript : MonoBehaviour
{
    public bool isBlocked;
    [SerializeField]
    newVehicleScript vehicle;

    void Update()
    {
        Debug.DrawRay(transform.position, -transform.right * 2, Color.red, 0.2f);

        if (Physics.Raycast(transform.position, -transform.right, out RaycastHit hit, 2f))
        {
            isBlocked = true;
            vehicle.doorIsBlocked = true;
        }
        else
        {
            isBlocked = false;
            vehicle.doorIsBlocked = false;
        }
    }
}
