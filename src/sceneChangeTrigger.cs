/*
 * Moves the player to another scene when the player character or the car enters this trigger.
 * OnTriggerEnter starts the SceneChange coroutine once, guarded by isChanging. That coroutine
 * records where the player came from and makes the player invincible. It then fades and pauses,
 * shows the loading screen, and starts VolFade to ramp the audio down. Finally it saves items,
 * progress and collectibles and loads the scene picked by sceneToGoTo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using GameManagement;

public class sceneChangeTrigger : MonoBehaviour {
    /// <summary>
    /// Set before SceneChange first yields, so it is already true when OnTriggerEnter returns and a
    /// second contact cannot start another transition.
    /// </summary>
    bool isChanging;
    /// <summary>
    /// Each value is mapped to a scene name in the switch in SceneChange; a value with no case
    /// there would load nothing.
    /// </summary>
    public enum Scenes { apartment, city, restaurant, bossvents, oob_misc_1, museum, warehouse, menu, parking, sewers, outcast_islands, bungalow, breakroom, endlab }

    public bool enableBespokeEntrance;
    public string entranceName;

    public Scenes sceneToGoTo;

	void OnTriggerEnter(Collider other) {
		if (other.transform.name == "Main Character" || other.transform.name == "Car_Out") {
            if (!isChanging) {
                StartCoroutine(SceneChange());

                //EPIC DEV CROSSOVER
                if (progressManager.instance.workRetrieval == 1) {
                    Destroy(GameObject.Find("Get To Work Happy(Clone)"));
                }
            }
		}
	}

    IEnumerator SceneChange() {
        //Disable bleeding
        playerHudScript.instance.invincible = true;

        // Chooses what goes into lastScene: the entranceName string with a bespoke entrance,
        // otherwise the scene being left; with the flag on and entranceName empty, lastScene keeps
        // whatever it held before.
        if (enableBespokeEntrance) {
            if (entranceName.Length > 0)
                progressManager.instance.lastScene = entranceName;
        } else {
            progressManager.instance.lastScene = SceneManager.GetActiveScene().name;
        }

        isChanging = true;
        UtilityScript.FadeScene();

        UtilityScript.PausePlayer();
        UtilityScript.StartLoading();
        Instantiate(Resources.Load<GameObject>("UI/Loading Screen"));
        StartCoroutine(VolFade());

		// Save Items if leaving apartment
		if (SceneManager.GetActiveScene().name == "Apartment") {
			// A failure here is only logged, so the transition still saves progress and loads the
			// next scene.
			try {
				newSavableItemManagerScript.instance.SaveItems();
			}
			catch {
				Debug.LogError("Could not save items to savable item manager, as it's missing?");
			}
		}

        // A zero-second wait still suspends the coroutine until a later frame, so the fade, pause
        // and loading screen start before the saves run.
        yield return new WaitForSeconds(0f);
        progressManager.instance.SaveData();
        collectibleManager.instance.SaveData();
        yield return new WaitForSeconds(0f);
        // Turns the enum into a build scene name; the async load is not awaited, so the coroutine
        // ends once it is started.
        switch (sceneToGoTo){
            case Scenes.apartment:
                SceneManager.LoadSceneAsync("Apartment");
            break;
            case Scenes.city:
                SceneManager.LoadSceneAsync("City");                
            break;
            case Scenes.restaurant:
                SceneManager.LoadSceneAsync("BurgerFarm");
            break;
            case Scenes.bossvents:
                SceneManager.LoadSceneAsync("OOB_Boss");
            break;
            case Scenes.warehouse:
                SceneManager.LoadSceneAsync("OoB_2");
            break;
            case Scenes.museum:
                SceneManager.LoadSceneAsync("MuseumInterior");
            break;
            case Scenes.oob_misc_1:
                SceneManager.LoadSceneAsync("OOB_Misc_1");
            break;
            case Scenes.menu:
                SceneManager.LoadSceneAsync("Main Menu");
            break;
            case Scenes.parking:
                SceneManager.LoadSceneAsync("ParkingGarage");
            break;
            case Scenes.sewers:
                SceneManager.LoadSceneAsync("Sewers");
            break;
            case Scenes.outcast_islands:
                SceneManager.LoadSceneAsync("OoB_3");
            break;
            case Scenes.bungalow:
                SceneManager.LoadSceneAsync("Bungalow");
            break;
            case Scenes.breakroom:
                SceneManager.LoadSceneAsync("Break_Room");
            break;
            case Scenes.endlab:
                SceneManager.LoadSceneAsync("EndingLaboratory");
            break;
        }
    }

    /// <summary>
    /// Each pass subtracts that frame's deltaTime, and these add up to elapsed time, so from a
    /// volume of 1 the loop ends after about one second.
    /// </summary>
    IEnumerator VolFade() {
        while (AudioListener.volume > 0) {
            yield return new WaitForSeconds(0.01f);
            AudioListener.volume -= Time.deltaTime;
        }
    }
}
