/*
 * Runs the ending once when the player enters this trigger. Start finds four audio sources by
 * object name, so those objects must exist at scene start. End shows the ending canvas, blocks
 * pausing, destroys the player, cross-fades level music into end music, then steps through timed
 * animation triggers and a jump scare before EndGame fades all audio and loads End Credits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class endCutsceneTrigger : MonoBehaviour
{
    public UnityEvent evnt;
    private bool hashap;
    [SerializeField] private GameObject endingStuff;
    [SerializeField] private GameObject endingCanvas;
    [SerializeField] private CanvasGroup cg;
    [SerializeField] private GameObject evilHappy;
    private Animator anim;
    [SerializeField] private Animator happyRootAnim;
    private AudioSource levelMusic;
    private AudioSource endMusic;
    private AudioSource transformSound;
    private AudioSource jumpScare;

    void Start ()
    {
        levelMusic = GameObject.Find("Level Music").GetComponent<AudioSource>();
        endMusic = GameObject.Find("End Music").GetComponent<AudioSource>();
        transformSound = GameObject.Find("Transform Sound").GetComponent<AudioSource>();
        jumpScare = GameObject.Find("Jumpscare").GetComponent<AudioSource>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Main Character") {
            if (hashap == false) {
                hashap = true;
                StartCoroutine(End());

                // The loop has no yield, so alpha falls in 0.01 steps to zero or below within this
                // same frame.
                while (cg.alpha > 0) {
                    cg.alpha -= 0.01f;
                }
            }
        }
    }

    IEnumerator End ()
    {
        endingCanvas.SetActive(true);

        yield return new WaitForSeconds(3.1f);

        cg.alpha = 0;
        pauseControllerScript.instance.canPause = false;

        // Destroying the root removes the player's whole hierarchy, not just the object named Main
        // Character.
        Destroy(GameObject.Find("Main Character").transform.root.gameObject);
        StartCoroutine(FadeLevelMusic());
        StartCoroutine(FadeEvilMusic());
        endingStuff.SetActive(true);

        yield return new WaitForSeconds(8);

        evilHappy.SetActive(true);

        yield return new WaitForSeconds(2);

        // The animator is fetched only here, after evilHappy is active; the later Transform and
        // Run triggers depend on this step.
        anim = evilHappy.GetComponent<Animator>();

        yield return new WaitForSeconds(12);

        anim.SetTrigger("Transform");
        transformSound.Play();

        yield return new WaitForSeconds(6);

        happyRootAnim.SetTrigger("Rush");
        anim.SetTrigger("Run");

        yield return new WaitForSeconds(0.4f);

        jumpScare.Play();
        endMusic.Stop();

        StartCoroutine(EndGame());
    }

    IEnumerator VolFade ()
    {
        while (AudioListener.volume > 0) {
            yield return new WaitForSeconds(0.01f);
            AudioListener.volume -= Time.deltaTime;
        }
    }

    IEnumerator FadeLevelMusic ()
    {
        // At 0.001 every 0.1 seconds, a volume of 1 needs 1000 steps, about 100 seconds, to reach
        // zero.
        while (levelMusic.volume > 0) {
            levelMusic.volume -= 0.001f;
            yield return new WaitForSeconds(0.1f);
        }
    }

    IEnumerator FadeEvilMusic ()
    {
        endMusic.Play();

        // Rising 0.002 every 0.1 seconds from 0, it passes 0.43 after about 215 steps, roughly
        // 21.5 seconds.
        while (endMusic.volume < 0.43f) {
            endMusic.volume += 0.002f;
            yield return new WaitForSeconds(0.1f);
        }
    }

    IEnumerator EndGame()
    {
        yield return new WaitForSeconds(3);

        StartCoroutine(VolFade());

        yield return new WaitForSeconds(5);

        SceneManager.LoadSceneAsync("End Credits");
    }
}
