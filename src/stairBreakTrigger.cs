/*
 * Swaps intact stairs for broken ones the first time the player walks into the trigger, with sound
 * and smoke. A saved flag keeps the broken state across loads, and the trigger destroys itself
 * after use.
 */
using UnityEngine;

public class stairBreakTrigger : MonoBehaviour
{
	[SerializeField]
	private GameObject stairs;

	[SerializeField]
	private GameObject brokenStairs;

	public string playerpref;

	[SerializeField]
	private ParticleSystem[] smoke;

	[SerializeField]
	private AudioSource breakSound;

	private void Start()
	{
		// A stored value of 1 means the break already happened, so the broken state is restored
		// silently, without sound or smoke.
		if (FileBasedPrefs.GetInt(playerpref, 0) == 1)
		{
			stairs.SetActive(value: false);
			brokenStairs.SetActive(value: true);
			Object.Destroy(base.gameObject);
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (!(other.transform.name == "Main Character"))
		{
			return;
		}
		stairs.SetActive(value: false);
		brokenStairs.SetActive(value: true);
		breakSound.Play();
		ParticleSystem[] array = smoke;
		foreach (ParticleSystem smokeEffect in array)
		{
			smokeEffect.Play();
		}
		// The flag is saved under the inspector-set key, so each trigger needs its own distinct
		// playerpref.
		FileBasedPrefs.SetInt(playerpref, 1);
		Object.Destroy(base.gameObject);
	}
}
