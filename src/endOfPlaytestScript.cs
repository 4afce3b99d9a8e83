/*
 * Ends a playtest scene. With secondPlaytest set, it waits eight seconds, shows a loading screen,
 * fades all audio, opens a web page in the browser and loads the Apartment scene five seconds
 * later; otherwise it sets a five-second timer, caches its AudioSource and pauses the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using GameManagement;
using InControl;

public class endOfPlaytestScript : MonoBehaviour
{
    public float maxAudioLevel;
    AudioSource source;
    bool canControl;
    InputDevice id;
    float waitTimer;
    public bool secondPlaytest;

    // Start is called before the first frame update
    void Start()
    {
        if (secondPlaytest) {
            StartCoroutine(SecondPT());
        }
        else {
            waitTimer = 5;
            source = GetComponent<AudioSource>();
            UtilityScript.PausePlayer();
        }
    }

    IEnumerator SecondPT ()
    {
        yield return new WaitForSeconds(8);

        Instantiate(Resources.Load<GameObject>("UI/Loading Screen"));
        StartCoroutine(VolFade());
        StartCoroutine(DelayedLevelLoad());
        Application.OpenURL("https://feedback.example/playtest-survey");
    }

    IEnumerator VolFade ()
    {
        // Each pass waits about a frame and subtracts that frame's time, so full volume reaches
        // zero in roughly one second.
        while (AudioListener.volume > 0) {
            yield return new WaitForSeconds(0.01f);
            AudioListener.volume -= Time.deltaTime;
        }
    }

    IEnumerator DelayedLevelLoad ()
    {
        yield return new WaitForSeconds(5);

       SceneManager.LoadSceneAsync("Apartment");
    }
}
