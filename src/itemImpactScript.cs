/*
 * Plays a random impact clip whose volume grows with impact speed. Items marked doesDamage also
 * kill any PuppetMaster ragdoll they hit and push it away on the next end of frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RootMotion.Dynamics;

[RequireComponent(typeof(AudioSource))]
public class itemImpactScript : MonoBehaviour
{
	[SerializeField]
	public AudioClip[] sounds;

	[HideInInspector]
	public AudioSource source;

	private Rigidbody rb;

	public string closedCaptionText;

	public bool doesDamage;

    private void Start()
    {
		rb = transform.GetComponent<Rigidbody>();
		source = transform.GetComponent<AudioSource>();
	}

    private void Update()
    {
    }

    private void OnCollisionEnter(Collision hit)
	{
		// Squared speeds of 0.5 or less, roughly 0.71 units per second, make no sound.
		if (hit.relativeVelocity.sqrMagnitude > 0.5f)
		{
			if(source == null)
            {
				source = GetComponentInChildren<AudioSource>();
            }

			// Volume is the squared speed divided by 500: at 10 units per second it is 100/500 =
			// 0.2, and it reaches 1 at about 22.4.
			source.volume = hit.relativeVelocity.sqrMagnitude / 500;
			source.pitch = Random.Range(0.9f, 1.1f);
			source.PlayOneShot(sounds[Random.Range(0, sounds.Length)]);

			if (doesDamage)
			{
				PuppetMaster component = hit.transform.GetComponentInParent<PuppetMaster>();
				if (component != null)
				{
					component.Kill();
					component.mode = PuppetMaster.Mode.Active;
					StartCoroutine(Force(hit));
				}
			}
        }
	}

	private IEnumerator Force(Collision pos)
	{
		//start a force next frame
		yield return new WaitForEndOfFrame();

		// Impulse of 25 against the first contact normal, applied to the struck object's own
		// Rigidbody after the kill and mode change.
		pos.transform.GetComponent<Rigidbody>().AddForce(-pos.contacts[0].normal * 25, ForceMode.Impulse);
	}
}
