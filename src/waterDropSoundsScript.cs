/*
 * Plays random drip clips from dripSounds at short random intervals, in an endless coroutine that
 * stops with the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class waterDropSoundsScript : MonoBehaviour
{
    AudioSource source;

    [SerializeField] AudioClip[] dripSounds;
    void Start()
    {
        source = GetComponent<AudioSource>();
        StartCoroutine(DripSounds());
    }

    IEnumerator DripSounds()
    {
        while (true)
        {
            // Int Random.Range excludes 4, so each wait is exactly 2 or 3 seconds.
            yield return new WaitForSeconds(Random.Range(2, 4));
            source.clip = dripSounds[Random.Range(0, dripSounds.Length)];
            source.Play();
        }
    }
}
