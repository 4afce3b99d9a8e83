/*
 * Acts as an interactable button that moves the parent depot's highlight to the next horse and
 * plays its own sound; the depot ignores the call outside selection mode.
 */
using UnityEngine;

public class horseRace_forward : MonoBehaviour, ICrosshair, IInteractive
{
	public void Interact()
	{
		this.depot.NextHorse();
		this.source.Play();
	}

	private void Start()
	{
		this.source = base.GetComponent<AudioSource>();
		this.depot = base.GetComponentInParent<horseRaceDepotScript>();
	}

	private horseRaceDepotScript depot;

	private AudioSource source;
}
