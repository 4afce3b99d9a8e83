/*
 * Shows an error screen: at the end of the first frame it blocks pausing, stops the player, and
 * pauses all audio except the error sound, which ignores the listener pause. Three seconds later
 * it loads Main Menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bluescreenScript : MonoBehaviour
{
    [SerializeField]
    private AudioSource errorSound;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Error());
        
    }

    IEnumerator Error()
    {
        yield return new WaitForEndOfFrame();
        pauseControllerScript.instance.canPause = false;
        GameManagement.UtilityScript.PausePlayer();
        errorSound.ignoreListenerPause = true;
        errorSound.Play();
        AudioListener.pause = true;
        yield return new WaitForSeconds(3);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Main Menu");
    }
}
