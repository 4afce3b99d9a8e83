/*
 * Keeps oob3Manager.charlieContained true while the object named Evil Charlie is inside this
 * trigger, and false after it leaves.
 */
using UnityEngine;

public class charlieDetect : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Evil Charlie")
        {
            oob3Manager.instance.charlieContained = true;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.transform.name == "Evil Charlie")
        {
            oob3Manager.instance.charlieContained = false;
        }
    }
}
