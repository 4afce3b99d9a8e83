/*
 * Plays a random ambience clip forever, waiting for the clip's length plus 45 to 65 seconds before
 * picking the next one.
 */
using System.Collections;
using UnityEngine;

public class cityAmbienceScript : MonoBehaviour
{
	[SerializeField]
	private AudioClip[] clips;

	private AudioSource source;

	private void Start()
	{
		source = GetComponent<AudioSource>();
		StartCoroutine(SoundSystem());
	}

	private IEnumerator SoundSystem()
	{
		while (true)
		{
			source.clip = clips[Random.Range(0, clips.Length)];
			source.Play();
			yield return new WaitForSeconds(source.clip.length + Random.Range(45f, 65f));
		}
	}
}
