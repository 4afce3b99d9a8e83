/*
 * Each interaction plays the button's own click and press animation. It then loads a random clip
 * onto source and plays it, restarting that source.
 */
using UnityEngine;

public class radioButtonScript : MonoBehaviour, IInteractive
{
	private Animator anim;

	[SerializeField]
	private AudioSource source;

	[SerializeField]
	private AudioClip[] clips;

	private AudioSource button;

	private void Start()
	{
		// Takes the first AudioSource on this object or its children as the click.
		button = GetComponentInChildren<AudioSource>();
		anim = GetComponent<Animator>();
	}

	public void Interact()
	{
		button.Play();
		anim.SetTrigger("Press");
		source.clip = clips[Random.Range(0, clips.Length)];
		source.Play();
	}
}
