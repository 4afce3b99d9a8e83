/*
 * Crosshair-interactable button that advances the parent vending depot to its next item and then
 * plays the sound on its own object.
 */
using UnityEngine;

public class stealAndSellRight : MonoBehaviour, ICrosshair, IInteractive {

    stealAndSellVendingDepotScript vms;
    AudioSource source;

    public void Interact() 
    {
        vms.NextItemButton();
        source.Play();
    }

	// Use this for initialization
	void Start () {
        vms = GetComponentInParent<stealAndSellVendingDepotScript>();
        source = GetComponent<AudioSource>();	
	}
}
