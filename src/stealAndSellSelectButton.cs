/*
 * Crosshair-interactable button that forwards each interaction to the select action of the vending
 * depot found on a parent object.
 */
using UnityEngine;

public class stealAndSellSelectButton : MonoBehaviour, ICrosshair, IInteractive {

    private stealAndSellVendingDepotScript vms;
    private AudioSource source;

    public void Interact()
    {
        vms.SelectItemButton();
    }

    // Use this for initialization
    void Start () {
        source = GetComponent<AudioSource>();
        vms = GetComponentInParent<stealAndSellVendingDepotScript>();
    }
}
