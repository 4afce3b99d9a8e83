/*
 * Sets the parent vending machine's isActive when the Main Character enters this trigger. It
 * clears the flag when a collider whose parent is tagged Player exits.
 */
using UnityEngine;

public class vendingDetectCurrency : MonoBehaviour
{
    vendingMachineScript vms;

    private void Start()
    {
        vms = GetComponentInParent<vendingMachineScript>();
    }

    private void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.transform.name == "Main Character")
        {
            vms.isActive = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.transform.parent.tag == "Player")
        {
            vms.isActive = false;
        }
    }
}
