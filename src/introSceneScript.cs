/*
 * Shows an intro scene, then loads the next scene in build order. The load happens after 14
 * seconds, or earlier on any key press once a 4-second lockout has passed. Glitch and UnGlitch
 * flash a glitch object for one second and switch a separate effect on or off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class introSceneScript : MonoBehaviour
{
    [SerializeField] GameObject glitch, simFX;
    float skiptimer;
    bool canSkip;
    // Start is called before the first frame update
    void Start()
    {
        skiptimer = 4;
        StartCoroutine(Wait());
        // Resets the global listener volume to full when this scene starts.
        AudioListener.volume = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if(skiptimer > 0){
            skiptimer -= Time.deltaTime;
        }
        // After 4 seconds of frames, skipping stays allowed for the rest of the scene.
        if(skiptimer <= 0){
            canSkip = true;
        }
        if (Input.anyKeyDown && canSkip)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
            //go to first intro
        }
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(14);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void Glitch()
    {
        glitch.SetActive(true);
        simFX.SetActive(true);
        StartCoroutine(g());
    }

    /// <summary>
    /// Glitch and UnGlitch both show the glitch object, and this coroutine hides it again one
    /// second later.
    /// </summary>
    IEnumerator g()
    {
        yield return new WaitForSeconds(1);
        glitch.SetActive(false);
    }

    public void UnGlitch()
    {
        glitch.SetActive(true);
        simFX.SetActive(false);
        StartCoroutine(g());
    }
}
