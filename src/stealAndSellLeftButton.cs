/*
 * Crosshair-interactable button that plays its own click sound and steps the parent vending depot
 * back to its previous item.
 */
using UnityEngine;

public class stealAndSellLeftButton : MonoBehaviour, ICrosshair, IInteractive {

    stealAndSellVendingDepotScript vms;
    AudioSource source;

    public void Interact() 
    {
        source.Play();
        vms.PreviousItemButton();
    }
    
    void Start ()
    {
        source = GetComponent<AudioSource>();
        vms = GetComponentInParent<stealAndSellVendingDepotScript>();
    }
}
