/*
 * A shared pool of event sounds; GetAudio returns one at random for cityEventTrigger children.
 */
using UnityEngine;

public class cityEventSystem : MonoBehaviour
{
	public static cityEventSystem instance;

	[SerializeField]
	private AudioClip[] sounds;

	private void Awake()
	{
		instance = this;
	}

	public AudioClip GetAudio()
	{
		return sounds[Random.Range(0, sounds.Length)];
	}
}
