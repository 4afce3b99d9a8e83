/*
 * Takes 8 health, of type "normal", through the player HUD whenever an object named "Main
 * Character" enters this trigger.
 */
using UnityEngine;

public class killplayerScript : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Main Character")
        {
            playerHudScript.instance.RemoveHealth(8, "normal");
        }
    }
}
