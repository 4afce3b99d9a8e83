/*
 * Plays a one-time chain of three explosions after Charlie is defeated. Start requires the defeat
 * flag and skips the sequence when the saved key for playerprefid is already 1. The sequence sets
 * that key before its first wait, so later loads skip it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class endExplosionScript : MonoBehaviour
{
    public string playerprefid;
    [SerializeField] private GameObject e1;
    [SerializeField] private GameObject e2;
    [SerializeField] private GameObject e3;
    [SerializeField] private AudioClip[] sounds;
    [SerializeField] private AudioSource[] explosions;

    // Start is called before the first frame update
    void Start()
    {
        if (progressManager.instance.defeatCharlie == 1) {

            if (FileBasedPrefs.GetInt(playerprefid, 0) == 1) {
                return;
            }
            else {
                StartCoroutine(ExplosionSeq());
            }
        }
    }

    IEnumerator ExplosionSeq ()
    {
        // Saving before the five-second wait means leaving the scene mid-sequence still marks it
        // as done.
        FileBasedPrefs.SetInt(playerprefid, 1);

        yield return new WaitForSeconds(5);

        e1.SetActive(true);
        // Each explosion picks a random clip; integer Random.Range excludes its upper bound, so
        // every index into sounds is valid.
        explosions[0].clip = sounds[Random.Range(0, sounds.Length)];
        explosions[0].Play();

        yield return new WaitForSeconds(0.5f);

        e2.SetActive(true);
        explosions[1].clip = sounds[Random.Range(0, sounds.Length)];
        explosions[1].Play();

        yield return new WaitForSeconds(1);

        e3.SetActive(true);
        explosions[2].clip = sounds[Random.Range(0, sounds.Length)];
        explosions[2].Play();
    }
}
