/*
 * Opens the linked door when a collider tagged Customer or Weird Customer enters this trigger, and
 * closes it when one leaves.
 */
using UnityEngine;

public class customerDoorTrigger : MonoBehaviour
{
    [SerializeField] private doorScript door;

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Customer" || other.transform.tag == "Weird Customer")
        {
            // isOpen is checked first because door.Interact toggles the door, so calling it on an
            // open door would close it.
            if (!door.isOpen)
            {
                door.Interact();
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "Customer" || other.transform.tag == "Weird Customer")
        {
            if (door.isOpen)
            {
                door.Interact();
            }
        }
    }
}
