/*
 * Each frame, once the assigned AudioSource stops playing, picks a random clip from the array and
 * plays it, keeping the talk audio looping.
 */
using UnityEngine;

public class toeTalkScript : MonoBehaviour
{
    public static toeTalkScript instance;

    [SerializeField] AudioSource talkSource;
    [SerializeField] AudioClip[] clips;

    private void Awake()
	{
        instance = this;
	}

	// Update is called once per frame
	void Update()
    {
        if (!talkSource.isPlaying)
        {
            // The integer Random.Range excludes its upper bound, so any index from 0 to
            // clips.Length - 1 can be picked.
            talkSource.clip = clips[UnityEngine.Random.Range(0, clips.Length)];
            talkSource.Play();
        }
    }
}
