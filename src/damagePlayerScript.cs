/*
 * Takes 7 health, of the "normal" kind, from the object named Main Character whenever it enters
 * this trigger.
 */
using UnityEngine;

public class damagePlayerScript : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Main Character")
        {
            playerHudScript.instance.RemoveHealth(7, "normal");
        }
    }
}
