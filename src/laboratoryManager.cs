/*
 * Runs a timed decontamination sequence once, starting in Start: a start sound after 4 seconds,
 * smoke and a decontamination sound 2 seconds later, a finish sound 10 seconds after that, and the
 * door opening 2.8 seconds later. When the door opens it also writes BeatGame = 1 to PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class laboratoryManager : MonoBehaviour
{
    [SerializeField] AudioSource decontam_start;
    [SerializeField] AudioSource decontam_finish;
    [SerializeField] AudioSource doorSFX;

    [SerializeField] Animator doorAnim;

    [SerializeField] AudioSource decontaminationSound;

    [SerializeField] ParticleSystem[] decontam_smoke;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(DecontaminationSequence());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the 18.8 second total stretches or stops with timeScale.
    /// If the GameObject is disabled or destroyed first, the coroutine ends and BeatGame is never
    /// written.
    /// </summary>
    IEnumerator DecontaminationSequence()
    {

        yield return new WaitForSeconds(4);
        decontam_start.Play();

        yield return new WaitForSeconds(2);

        foreach(ParticleSystem p in decontam_smoke)
        {
            p.Play();
        }

        decontaminationSound.Play();
        yield return new WaitForSeconds(10);

        decontam_finish.Play();
        yield return new WaitForSeconds(2.8f);

        doorAnim.SetTrigger("Open");
        doorSFX.Play();


        // Set only once the whole sequence has finished.
        PlayerPrefs.SetInt("BeatGame", 1);
    }
}
