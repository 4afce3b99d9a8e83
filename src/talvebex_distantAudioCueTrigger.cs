/*
 * Plays a random cue from a child AudioSource when "Main Character" enters the trigger. It can be
 * limited to the first entry only, and it can destroy itself once the cue has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class talvebex_distantAudioCueTrigger : MonoBehaviour
{
    [Tooltip("Sounds go here")][SerializeField] AudioClip[] cues;
    AudioSource source;
    [Tooltip("Only happens one time")] public bool canOnlyHappenOnce;
    bool hashap;
    [Tooltip("Will kill itself after audio clip plays once")] public bool kill;
    
    void Start()
    {
        source = GetComponentInChildren<AudioSource>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Main Character" && !hashap)
        {
            if (canOnlyHappenOnce == true)
            {
                // Without canOnlyHappenOnce, hashap stays false, so every entry plays a new cue
                // and may replace one that is still playing.
                hashap = true;
            }

            source.clip = cues[Random.Range(0, cues.Length)];
            source.Play();
            if (kill)
            {
                StartCoroutine(SlowKill());
            }
        }
    }

    IEnumerator SlowKill()
    {
        // Reads the clip set when the coroutine starts and waits two extra seconds. For example, a
        // 6 s cue destroys the object after 8 s.
        yield return new WaitForSeconds(source.clip.length + 2);
        Destroy(this.gameObject);
    }
}
