using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using InControl;

public class endCreditsScript : MonoBehaviour
{
    public InputDevice id;
    private float timer;
    private bool canClick;
    // Start is called before the first frame update
    void Start()
    {
        // Skipping is blocked for the first 12 seconds of the credits.
        timer = 12;
        // Restores full volume, since earlier scenes fade the listener to zero before loading this
        // one.
        AudioListener.volume = 1.0f;
    }

    // Update is called once per frame
    void Update()
    {
        id = InputManager.ActiveDevice;

        timer -= Time.deltaTime;
        if (timer <= 0) {
            canClick = true;
        }

        if (canClick == true) {
            // The first press after the 12 seconds starts the fade and Main Menu load; later
            // presses are ignored.
            if (Input.anyKeyDown || id.AnyButtonWasReleased) {
                EndCredits();
                enabled = false;
            }
        }
    }

    public void EndCredits()
    {
        StartCoroutine(End());
    }

    IEnumerator End ()
    {
        StartCoroutine(VolFade());
        Instantiate(Resources.Load<GameObject>("UI/Fade Out Canvas"));

        yield return new WaitForSeconds(6);

        SceneManager.LoadSceneAsync("Main Menu");
    }

    IEnumerator VolFade ()
    {
        // Drops volume by about one per second of frame time, so a fade from 1 takes roughly one
        // second.
        while (AudioListener.volume > 0) {
            yield return new WaitForSeconds(0.01f);
            AudioListener.volume -= Time.deltaTime;
        }
    }
}
