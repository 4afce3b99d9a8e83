/*
 * Plays a random cue from a child AudioSource when "Main Character" enters the trigger. Further
 * entries are ignored until cooldownTimer seconds have passed, then the cooldown is restored from
 * the saved value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class talvebex_distantAudioCueTriggerWithCooldown : MonoBehaviour
{
    [Tooltip("Sounds go here")][SerializeField] AudioClip[] cues;
    AudioSource source;
    [Tooltip("How long before the sound is triggerable again?")] public float cooldownTimer;
    float timerMem;
    bool hashap;
    
    void Start()
    {
        source = GetComponentInChildren<AudioSource>();
        // Keeps the inspector value so the countdown can be refilled each time it runs out.
        timerMem = cooldownTimer;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Main Character" && !hashap)
        {
            hashap = true;

            source.clip = cues[Random.Range(0, cues.Length)];
            source.Play();
        }
    }

    private void Update()
    {
        if(hashap == true)
        {
            // The cooldown counts from the entry, not from the end of the clip. With cooldownTimer
            // 10 and a 15 s clip, an entry after 10 s can replace the cue that is still playing.
            cooldownTimer -= Time.deltaTime;
            if(cooldownTimer <= 0)
            {
                hashap = false;
                cooldownTimer = timerMem;
            }
        }
    }

    IEnumerator SlowKill()
    {
        yield return new WaitForSeconds(source.clip.length + 2);
        Destroy(this.gameObject);
    }
}
