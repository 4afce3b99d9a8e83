/*
 * Plays the laugh once at start, then again each time the player enters the trigger while it is
 * silent.
 */
using UnityEngine;

public class happyLaughTrigger : MonoBehaviour
{
	private void Start()
	{
		this.laugh.Play();
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.transform.name == "Main Character" && !this.laugh.isPlaying)
		{
			this.laugh.Play();
		}
	}

	[SerializeField]
	private AudioSource laugh;
}
