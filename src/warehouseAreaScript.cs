/*
 * Sets up a warehouse crash on day 2 or later. If the hascrashed pref is already 1, it jumps
 * straight to the broken state. Otherwise, when hasWorked is 0, it plays the crash with sound and
 * delayed smoke and saves the pref so the crash happens once. Both paths hide the pre-crash
 * objects, show the post-crash ones and remove the fence blocker.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class warehouseAreaScript : MonoBehaviour
{
    Animator anim; 

    int hasCrashed;
    int currentDay;

    [SerializeField] ParticleSystem smoke;
    [SerializeField] GameObject[] preCrashScene;
    [SerializeField] GameObject[] postCrashScene;
    [SerializeField] AudioSource crash;

    [SerializeField] GameObject FenceBlocker;
    void Start()
    {
        StartCoroutine(Delay());
    }

    IEnumerator Delay()
    {
        // Defers setup by 0.2 seconds, so progressManager.instance is read after other objects
        // have started.
        yield return new WaitForSeconds(0.2f);

        anim = GetComponent<Animator>();

        currentDay = progressManager.instance.currentDay;

        if (currentDay >= 2)
        {
            hasCrashed = FileBasedPrefs.GetInt("hascrashed", 0);

            if (hasCrashed == 1)
            {
                anim.SetBool("Break", true);

                foreach(GameObject go in preCrashScene)
                {
                    go.SetActive(false);
                }

                foreach(GameObject go in postCrashScene)
                {
                    go.SetActive(true);
                }

                FenceBlocker.SetActive(false);
                
            }

            else if (progressManager.instance.hasWorked == 0)
            {
                anim.SetBool("Break", true);
                FenceBlocker.SetActive(false);
                crash.Play();
                StartCoroutine(SmokeDelay());
                hasCrashed = 1;
                FileBasedPrefs.SetInt("hascrashed", 1);
            }

        }
    }

    IEnumerator SmokeDelay()
    {
        foreach(GameObject go in preCrashScene)
        {
            go.SetActive(false);
        }

        foreach(GameObject go in postCrashScene)
        {
            go.SetActive(true);
        }

        // The scene swap happens at once, and the smoke starts 2.8 seconds after the crash sound.
        yield return new WaitForSeconds(2.8f);
        smoke.Play();
    }
}
