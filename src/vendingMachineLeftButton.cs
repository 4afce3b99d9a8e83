/*
 * Interacting moves the parent vending machine to the previous item and plays this object's
 * AudioSource.
 */
using UnityEngine;

public class vendingMachineLeftButton : MonoBehaviour, ICrosshair, IInteractive
{
    vendingMachineScript vms;
    AudioSource source;

    public void Interact()
    {
        vms.PreviousItemButton();
        source.Play();
    }

    private void Start()
    {
        vms = GetComponentInParent<vendingMachineScript>();
        source = GetComponent<AudioSource>();
    }
}
