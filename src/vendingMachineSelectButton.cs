/*
 * Interacting asks the parent vending machine to buy the selected item; this button plays no sound
 * of its own.
 */
using UnityEngine;

public class vendingMachineSelectButton : MonoBehaviour, ICrosshair, IInteractive
{
    vendingMachineScript vms;
    AudioSource source;

    public void Interact()
    {
        vms.SelectItemButton();
    }

    private void Start()
    {
        source = GetComponent<AudioSource>();
        vms = GetComponentInParent<vendingMachineScript>();
    }
}
