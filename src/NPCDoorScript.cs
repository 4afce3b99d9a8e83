/*
 * Drives a door from this trigger: when a collider tagged Customer or NPC enters, it calls
 * InteractOverride only if the door is closed, and when one leaves, only if the door is open.
 */
using UnityEngine;

public class npcDoorScript : MonoBehaviour
{
    [SerializeField] doorScript door;
    void OnTriggerEnter(Collider other)
    {

        if (other.transform.tag == "Customer" || other.transform.tag == "NPC")
        {
            if (!door.isOpen)
            {
                door.InteractOverride();
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "Customer" || other.transform.tag == "NPC")
        {
            if (door.isOpen)
            {
                door.InteractOverride();
            }
        }
    }
}
