/*
 * Interacting moves the parent vending machine to the next item and plays this object's
 * AudioSource.
 */
using UnityEngine;

public class vendingMachineRightButton : MonoBehaviour, ICrosshair, IInteractive
{
    vendingMachineScript vms;
    AudioSource source;

    public void Interact()
    {
        vms.NextItemButton();
        source.Play();
    }

    private void Start()
    {
        vms = GetComponentInParent<vendingMachineScript>();
        source = GetComponent<AudioSource>();
    }
}
