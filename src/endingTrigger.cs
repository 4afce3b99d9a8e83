/*
 * Runs an ending sequence when an object named "Main Character" enters the trigger. Three
 * coroutines then run side by side: Glitch shows a glitch overlay for one second; ending waits
 * about 50 seconds, turns off two audio filters, pauses the player, shows the end canvas and
 * records completion; SceneChange teleports the player through fixed spots, into an additively
 * loaded scene and back to where they stood. hashap stops the sequence from starting twice, and
 * canClick lets any key open a web page and quit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using KinematicCharacterController;
public class endingTrigger : MonoBehaviour
{
    [SerializeField] GameObject glitch;
    [SerializeField] GameObject evilHappy;
    [SerializeField] AudioSource start;
    [SerializeField] AudioSource finish;
    [SerializeField] GameObject endCanvas;
    [SerializeField] AudioReverbFilter reverb;
    [SerializeField] AudioHighPassFilter highpass;

    [SerializeField] GameObject city;
    bool canClick;

    [SerializeField]GameObject[] teleSpots;
    bool hashap;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // canClick is set only at the end of ending, two seconds after the end canvas appears, so
        // earlier key presses do nothing.
        if(canClick == true && Input.anyKeyDown)
        {
            Application.OpenURL("https://store.steampowered.com/app/1433340/Happys_Humble_Burger_Farm/");
            Application.Quit();
        }
    }

    IEnumerator SceneChange()
    {
        KinematicCharacterMotor motor = GameObject.Find("Main Character").GetComponent<KinematicCharacterMotor>();
        // Position saved before the teleports so the player is returned to it at the end.
        Vector3 curpos = motor.transform.position;
        yield return new WaitForSeconds(15f);
        StartCoroutine(Glitch());
        motor.SetPosition(teleSpots[0].transform.position, true);
        yield return new WaitForSeconds(5f);
        StartCoroutine(Glitch());
        motor.SetPosition(teleSpots[1].transform.position, true);
        yield return new WaitForSeconds(5f);
        // Scene 5 loads additively and the player is moved to its "FARM SPAWN" a second later,
        // or once the load has finished if that takes longer.
        AsyncOperation farmLoad = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(5, UnityEngine.SceneManagement.LoadSceneMode.Additive);
        yield return new WaitForSeconds(1f);
        // Covers loads that take longer than the one-second wait; the GameObject.Find below needs
        // the loaded scene's objects.
        while (!farmLoad.isDone)
        {
            yield return null;
        }
        StartCoroutine(Glitch());
        motor.SetPosition(GameObject.Find("FARM SPAWN").transform.position, true);
        // The city is hidden while the player is in the loaded scene and shown again after that
        // scene is unloaded.
        city.SetActive(false);
        yield return new WaitForSeconds(5f);
        UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync(5);
        yield return new WaitForSeconds(1f);
        StartCoroutine(Glitch());
        city.SetActive(true);
        motor.SetPosition(curpos, true);
    }

    private void OnTriggerEnter(Collider other)
    {
        // The check is by name only, so any collider on an object with that name starts the
        // sequence.
        if(other.transform.name == "Main Character" && hashap == false)
        {
            hashap = true;
            StartCoroutine(Glitch());
            evilHappy.SetActive(false);
            start.Play();
            StartCoroutine(ending());
            StartCoroutine(SceneChange());
        }
    }

    IEnumerator Glitch()
    {
        glitch.SetActive(true);
        yield return new WaitForSeconds(1f);
        glitch.SetActive(false);
    }

    IEnumerator ending()
    {
        // 48 plus 1.95 seconds puts the end canvas just under 50 seconds after entry; SceneChange
        // needs at least 15+5+5+1+5+1 = 32 seconds, so the player is back at the saved position
        // before the canvas shows.
        yield return new WaitForSeconds(48f);
        finish.Play();
        yield return new WaitForSeconds(1.95f);
        highpass.enabled = false;
        reverb.enabled = false;
        GameManagement.UtilityScript.PausePlayer();
        endCanvas.SetActive(true);
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        achievementManager.instance.AddAchievement("beatenGame");
        // Stores "cd0" as 1 in the prefs file next to the achievement.
        FileBasedPrefs.SetInt("cd0", 1);
        yield return new WaitForSeconds(2f);
        canClick = true;

    }

    public void OpenSteam()
    {

    }

}
