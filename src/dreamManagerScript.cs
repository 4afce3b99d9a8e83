/*
 * Controls how a dream scene ends, based on the saved FinalItem value. Unless that value is 1, a
 * 45-second countdown fades the screen, pauses the player, shows a loading screen and fades all
 * audio out. Five seconds later it loads the scene chosen in sceneToGoTo. When FinalItem is 1, the
 * final door appears after 5 seconds instead.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using GameManagement;

public class dreamManagerScript : MonoBehaviour
{
    [SerializeField] private GameObject finalDoor;
    public enum Scenes
    {
        apartment,
        city,
        restaurant,
        bossvents,
        oob_misc_1,
        museum,
        warehouse,
        menu,
        parking,
        sewers,
        outcast_islands
    }
    /// <summary>
    /// Set in the inspector. Each value maps to a scene name through the switch in DreamCountdown;
    /// for example, restaurant loads BurgerFarm.
    /// </summary>
    public Scenes sceneToGoTo = new Scenes();
    private int currentDay, finalItem;
    private void Start()
    {
        // Sets the saved "Woke" flag to 0 on every dream start.
        FileBasedPrefs.SetInt("Woke", 0);
        DayCheck();
    }
    private void DayCheck()
    {
        finalItem = FileBasedPrefs.GetInt("FinalItem", 0);

        //Dream just ends as a countdown
        if (finalItem != 1)
        {
            StartCoroutine(DreamCountdown());
            // The fade-from-white object is removed only on the countdown path. The final-item
            // path leaves it in place.
            Destroy(GameObject.Find("Fade From White"));
        }
        else
        {
            StartCoroutine(EndCountdown());
        }

        currentDay = progressManager.instance.currentDay;
    }

     private IEnumerator EndCountdown()
     {
        yield return new WaitForSeconds(5);
        finalDoor.SetActive(true);
     }

     private IEnumerator DreamCountdown()
     {
        // Also resets the progress manager's woke field, alongside the saved value written in
        // Start.
        progressManager.instance.woke = 0;

        yield return new WaitForSeconds(45f);
        UtilityScript.FadeScene();
        UtilityScript.PausePlayer();
        UtilityScript.StartLoading();

        Instantiate(Resources.Load<GameObject>("UI/Loading Screen"));
        StartCoroutine(VolFade());

        yield return new WaitForSeconds(5f);
        switch (sceneToGoTo) //Send us to our next dream scene
        {
            case (Scenes.apartment):
                SceneManager.LoadSceneAsync("Apartment");
                break;
            case (Scenes.city):
                SceneManager.LoadSceneAsync("City");
                break;
            case (Scenes.restaurant):
                SceneManager.LoadSceneAsync("BurgerFarm");
                break;
            case (Scenes.bossvents):
                SceneManager.LoadSceneAsync("OOB_Boss");
                break;
            case (Scenes.warehouse):
                SceneManager.LoadSceneAsync("OoB_2");
                break;
            case (Scenes.museum):
                SceneManager.LoadSceneAsync("MuseumInterior");
                break;
            case (Scenes.oob_misc_1):
                SceneManager.LoadSceneAsync("OOB_Misc_1");
                break;
            case (Scenes.menu):
                SceneManager.LoadSceneAsync("Main Menu");
                break;
            case (Scenes.parking):
                SceneManager.LoadSceneAsync("ParkingGarage");
                break;
            case (Scenes.sewers):
                SceneManager.LoadSceneAsync("Sewers");
                break;
            case (Scenes.outcast_islands):
                SceneManager.LoadSceneAsync("OoB_3");
                break;
        }
     }
     private IEnumerator VolFade()
     {
         // Each pass waits at least one frame and then subtracts that frame's deltaTime. Volume
         // therefore drops by about one per second of play, reaching zero roughly a second after
         // starting from full volume.
         while (AudioListener.volume > 0)
         {
             yield return new WaitForSeconds(0.01f);
             AudioListener.volume -= Time.deltaTime;
         }
     }
    void Update()
    {
        
    }
}
