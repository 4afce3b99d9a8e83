/*
 * Reads the saved "CurrentDay" counter at start, switches on the object set for that day, moves
 * the counter to the next day and schedules a fade and a load of scene index 2. Each branch writes
 * the next day value, so the next time this scene runs it shows the following day's objects.
 * LevelChange waits the given time minus five seconds, fades, then waits five more seconds before
 * loading, so the total delay equals its argument.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class dreamDayHelperScript : MonoBehaviour
{
    [SerializeField] GameObject[] dayOne;
    [SerializeField] GameObject[] dayTwo;
    [SerializeField] GameObject[] dayThree;
    [SerializeField] GameObject[] dayFour;
    [SerializeField] GameObject[] daythreeHide;
    // Start is called before the first frame update
    void Start()
    {
        ReadDay();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void ReadDay()
    {
        // A missing key reads as 0, so a fresh save starts with the day-one objects; values above
        // 4 match no case and nothing is shown or scheduled.
        int dayTracker = FileBasedPrefs.GetInt("CurrentDay", 0);
        switch (dayTracker)
        {
            case 0:
                // The prefs writes and the coroutine start sit inside the loop, so they repeat
                // once per object: with three objects, three LevelChange coroutines run and three
                // scene loads are requested; with an empty array none are.
                foreach (GameObject obj in dayOne)
                {
                    Screen.SetResolution(1920, 1080, true);
                    obj.SetActive(true);
                    FileBasedPrefs.SetInt("CurrentDay", 1);
                    FileBasedPrefs.SetInt("ApartmentCall", 1);
                    FileBasedPrefs.SetInt("RestaurantCall", 1);
                    StartCoroutine(LevelChange(50f));
                }
                break;
            case 1:
                foreach (GameObject obj in dayTwo)
                {
                    obj.SetActive(true);
                    FileBasedPrefs.SetInt("CurrentDay", 2);
                    FileBasedPrefs.SetInt("ApartmentCall", 1);
                    StartCoroutine(LevelChange(45f));
                }
                break;
            case 2:
                foreach (GameObject obj in dayThree)
                {
                    obj.SetActive(true);
                    FileBasedPrefs.SetInt("CurrentDay", 3);
                    StartCoroutine(LevelChange(45f));
                    // daythreeHide is switched off again on every pass of the outer loop.
                    foreach (GameObject dent in daythreeHide)
                    {
                        dent.SetActive(false);
                    }
                }
                break;
            case 3:
                // Day 3 shows no objects and only moves the counter to 4; case 4 writes nothing,
                // so later runs stay at 4.
                FileBasedPrefs.SetInt("CurrentDay", 4);
                StartCoroutine(LevelChange(10f));
                break;
            case 4:
                StartCoroutine(LevelChange(10f));
                break;
        }

    }

    IEnumerator LevelChange(float time)
    {
        float realInterval = time;
        // Example: 50 gives a 45-second wait, then the fade, then 5 seconds, so the load starts 50
        // seconds after Start.
        realInterval -= 5;
        yield return new WaitForSeconds(realInterval);
        GameManagement.UtilityScript.FadeScene();
        yield return new WaitForSeconds(5);
        UnityEngine.SceneManagement.SceneManager.LoadScene(2);
    }
}
