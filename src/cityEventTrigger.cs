/*
 * When the object named Main Character enters this trigger and the child source is idle, it plays
 * a random clip from the parent cityEventSystem. Range(0, 4) gives 0 to 3, so this happens with a
 * one-in-four chance.
 */
using UnityEngine;

public class cityEventTrigger : MonoBehaviour
{
	private cityEventSystem city;

	private AudioSource source;

	private void Start()
	{
		city = GetComponentInParent<cityEventSystem>();
		source = GetComponentInChildren<AudioSource>();
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.transform.name == "Main Character" && !source.isPlaying && Random.Range(0, 4) == 3)
		{
			source.clip = city.GetAudio();
			source.Play();
		}
	}
}
