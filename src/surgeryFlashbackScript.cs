/*
 * Drives a flashback sequence through public methods called from other components: they swap which
 * part objects are shown, play dialogue, transition audio and a video, and finally load City.
 * Start hides and locks the cursor, resets the global audio volume to 1 and starts subtitle 0.
 */
using GameManagement;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class surgeryFlashbackScript : MonoBehaviour
{
    [SerializeField] GameObject part2, part3, part4;

    [SerializeField] AudioSource finalDialogue, transitionAudio;
    [SerializeField] GameObject video;
    [SerializeField] AudioSource scaryMusic;

    void Start()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        AudioListener.volume = 1f;
        UtilityScript.StartSubtitle(0);
    }

    void Update()
    {

    }

    /// <summary>
    /// The scenes do not switch each other off in order: SecondScene leaves nothing hidden, and
    /// FinalScene hides both part2 and part3 itself.
    /// </summary>
    public void SecondScene()
    {
        part2.SetActive(true);
    }
    public void ThirdScene()
    {
        part3.SetActive(true);
        part2.SetActive(false);
    }
    public void FinalScene()
    {
        part2.SetActive(false);
        part3.SetActive(false);
        part4.SetActive(true);
    }

    public void PlayFinalDialogue()
    {
        finalDialogue.Play();
    }

    public void ChangeScene()
    {
        // Shows the loading screen and loads City 3 s later. Invoke looks up "delay" by name, so
        // renaming that method breaks the load.
        Instantiate(Resources.Load<GameObject>("UI/Loading Screen"));
        Invoke("delay",3f);
    }
    void delay()
    {
        SceneManager.LoadScene("City");
    }

    public void PlayTransitionAudio()
    {
        transitionAudio.Play();
    }

    public void Video()
    {
        scaryMusic.Stop();
        video.SetActive(true);
    }
}
