/*
 * Plays a three-part band of drums, piano and bass, and swaps to a new random combination every
 * 19.3 seconds. Start calls ChangeSong for the first pick, while SwitchSongs repeats it in an
 * endless loop for the object's lifetime.
 */
using System.Collections;
using UnityEngine;

public class bandSystemScript : MonoBehaviour
{
    [SerializeField]
    [Header("Original Music")]
    private AudioClip[] drumParts;

    [SerializeField]
    private AudioSource drumSource;

    [SerializeField]
    private AudioClip[] pianoParts;

    [SerializeField]
    private AudioSource pianoSource;

    [SerializeField]
    private AudioClip[] bassParts;

    [SerializeField]
    private AudioSource bassSource;

    [SerializeField]
    [Header("Additional Music")]
    private AudioClip[] rockDrums;

    [SerializeField]
    private AudioClip[] rockPiano;

    [SerializeField]
    private AudioClip[] rockBass;

    private void Start()
    {
        StartCoroutine(SwitchSongs());
        ChangeSong();
    }

    private void ChangeSong()
    {
        // The original and rock sets have an equal chance. Each part then picks its own clip
        // index, so parts from different clips can play together, and every array must be
        // non-empty.
        if (Random.Range(0, 2) == 0)
        {
            drumSource.clip = drumParts[Random.Range(0, drumParts.Length)];
            drumSource.Play();
            pianoSource.clip = pianoParts[Random.Range(0, pianoParts.Length)];
            pianoSource.Play();
            bassSource.clip = bassParts[Random.Range(0, bassParts.Length)];
            bassSource.Play();
            return;
        }
        drumSource.clip = rockDrums[Random.Range(0, rockDrums.Length)];
        drumSource.Play();
        pianoSource.clip = rockPiano[Random.Range(0, rockPiano.Length)];
        pianoSource.Play();
        bassSource.clip = rockBass[Random.Range(0, rockBass.Length)];
        bassSource.Play();
    }

    private void Update()
    {
    }

    private IEnumerator SwitchSongs()
    {
        while (true)
        {
            // The wait comes before the call, so the first switch happens 19.3 s after Start.
            yield return new WaitForSeconds(19.3f);
            ChangeSong();
        }
    }
}
