/*
 * Plays a boss phone call on one AudioSource as an answer clip, then the given caller clip, then a
 * hang-up clip, each started once the previous one's length has passed. Other scripts reach it
 * through the static instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bossPhonecallManager : MonoBehaviour
{
    public static bossPhonecallManager instance;
    [SerializeField] public AudioSource bossCallSource;
    [SerializeField] AudioClip answer;
    [SerializeField] AudioClip hangup;
    private void Awake()
    {
        instance = this;
    }
    public void PlayCall(AudioClip c)
    {
        StartCoroutine(CallTimer(c));
    }
    IEnumerator CallTimer(AudioClip c)
    {
        bossCallSource.clip = answer;
        bossCallSource.Play();
        yield return new WaitForSeconds(answer.length);
        bossCallSource.clip = c;
        bossCallSource.Play();
        // The extra quarter second leaves a short pause after the caller clip before the hang-up
        // sound starts.
        yield return new WaitForSeconds(bossCallSource.clip.length + 0.25f);
        bossCallSource.clip = hangup;
        bossCallSource.Play();
        yield return new WaitForSeconds(hangup.length);
    }
}
