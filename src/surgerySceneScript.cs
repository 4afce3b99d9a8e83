/*
 * Plays a short transition into another scene. Start begins DreamCountdown, which saves "Surgery"
 * as lastScene, starts subtitle 0, plays the flashback sound, and sets fadeintomind so Update
 * widens the camera's field of view. It then shows the loading screen, starts VolFade to drain the
 * global volume, and loads the scene chosen by sceneToGoTo asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using GameManagement;

public class surgerySceneScript : MonoBehaviour
{
    [SerializeField] private AudioSource flashbackSFX;
    [SerializeField] private Camera cam;
    public bool fadeintomind;
    public Scenes sceneToGoTo;

    /// <summary>
    /// Each value maps to a scene name in DreamCountdown's switch; a value added without a case
    /// there loads nothing.
    /// </summary>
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
        outcast_islands,
        tutorial
    }

    void Update()
    {
        // The field of view grows 0.08 degrees per frame, not per second, so the speed depends on
        // frame rate: at 60 fps about 4.8 degrees a second.
        if (fadeintomind && cam.fieldOfView < 179f)
            cam.fieldOfView += 0.08f;
    }

    void Start()
    {
        StartCoroutine(DreamCountdown());
    }

    /// <summary>
    /// The steps are spaced 0.1 s apart, so the async load starts about 0.5 s after Start.
    /// </summary>
    IEnumerator DreamCountdown()
    {
        FileBasedPrefs.SetString("lastScene", "Surgery");
        yield return new WaitForSeconds(0.1f);
        UtilityScript.StartSubtitle(0);
        yield return new WaitForSeconds(0.1f);
        yield return new WaitForSeconds(0.1f);
        flashbackSFX.Play();
        fadeintomind = true;
        yield return new WaitForSeconds(0.1f);
        Instantiate(Resources.Load<GameObject>("UI/Loading Screen"));
        // Runs alongside the rest of this coroutine, so the volume keeps fading while the next
        // scene loads.
        StartCoroutine(VolFade());
        yield return new WaitForSeconds(0.1f);
        switch (sceneToGoTo)
        {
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
            case Scenes.oob_misc_1:
                SceneManager.LoadSceneAsync("OOB_Misc_1");
                break;
            case Scenes.museum:
                SceneManager.LoadSceneAsync("MuseumInterior");
                break;
            case Scenes.warehouse:
                SceneManager.LoadSceneAsync("OoB_2");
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
            case Scenes.tutorial:
                SceneManager.LoadSceneAsync("First Dream Tutorial");
                break;
        }
    }

    /// <summary>
    /// Each resume subtracts that frame's deltaTime; at 60 fps that is about 0.017 a step, so full
    /// volume drains in about a second. The volume stays low afterwards until something raises it,
    /// as surgeryFlashbackScript's Start does.
    /// </summary>
    IEnumerator VolFade()
    {
        while (AudioListener.volume > 0)
        {
            yield return new WaitForSeconds(0.01f);
            AudioListener.volume -= Time.deltaTime;
        }
    }
}
