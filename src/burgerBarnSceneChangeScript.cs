/*
 * An interactable door that loads another scene. Start uses the last scene recorded in
 * progressManager to decide whether the arrival dialogue is enabled and the linked door removed.
 * Interact starts SceneChange, which records where the player came from, fades and pauses, shows a
 * loading screen and fades global audio. It saves progress and collectibles after 2 s and, 3 s
 * later, loads the scene picked by sceneToGoTo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class burgerBarnSceneChangeScript : MonoBehaviour, ICrosshair, IInteractive
{
    [SerializeField] burgerBarnSceneChangeScript door;
    bool isChanging;
    public bool enableBespokeEntrance;
    public string entranceName;
    public bool useless;
    [SerializeField] dialogueScript dialogue;
    public enum Scenes
    {
        apartment,
        city,
        restaurant,
        bossvents,
        warehouse,
        oob_misc_1,
        museum,
        breakroom,
        sewers,
        studio,
        burgerbarn,
        incinerator
    }
    public Scenes sceneToGoTo;
    void Start()
    {
        // When useless is set, the component stays only if defeatcharlie is 1; otherwise it is
        // destroyed, but Destroy takes effect after this frame, so the lastScene check below still
        // runs.
        if (useless)
        {
            if(FileBasedPrefs.GetInt("defeatcharlie",0) == 1)
            {
                return;
            }
            Destroy(this);
        }
        // Arriving from BurgerFarm enables the dialogue and removes the linked door component.
        if (progressManager.instance.lastScene == "BurgerFarm")
        {
            dialogue.enabled = true;
            Destroy(door);
        } else
        {
            dialogue.enabled = false;
        }
    }

    public void Interact()
    {
        // SceneChange sets isChanging before its first yield, and a coroutine runs synchronously
        // up to that yield, so a second Interact in a later frame is ignored.
        if (!isChanging)
        {
            StartCoroutine(SceneChange());
            if(progressManager.instance.workRetrieval == 1)
            {
                Destroy(GameObject.Find("Get To Work Happy(Clone)"));
            }
        }
    }

    IEnumerator SceneChange()
    {
        playerHudScript.instance.invincible = true;
        if (enableBespokeEntrance)
        {
            // An empty entranceName leaves lastScene untouched, so the earlier value carries over.
            if(entranceName.Length > 0)
            {
                progressManager.instance.lastScene = entranceName;
            }
        } else
        {
            progressManager.instance.lastScene = SceneManager.GetActiveScene().name;
        }
        isChanging = true;
        GameManagement.UtilityScript.FadeScene();
        GameManagement.UtilityScript.PausePlayer();
        GameManagement.UtilityScript.StartLoading();
        Instantiate(Resources.Load<GameObject>("UI/Loading Screen"));
        StartCoroutine(VolFade());
        yield return new WaitForSeconds(2f);
        progressManager.instance.SaveData();
        collectibleManager.instance.SaveData();
        yield return new WaitForSeconds(3f);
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
            case Scenes.warehouse:
                SceneManager.LoadSceneAsync("OoB_2");
                break;
            case Scenes.oob_misc_1:
                SceneManager.LoadSceneAsync("OOB_Misc_1");
                break;
            case Scenes.museum:
                SceneManager.LoadSceneAsync("MuseumInterior");
                break;
            case Scenes.breakroom:
                SceneManager.LoadSceneAsync("Break_Room");
                break;
            case Scenes.sewers:
                SceneManager.LoadSceneAsync("Sewers");
                break;
            case Scenes.studio:
                SceneManager.LoadSceneAsync("RadioStation");
                break;
            case Scenes.burgerbarn:
                SceneManager.LoadSceneAsync("Drivethrough");
                break;
            case Scenes.incinerator:
                SceneManager.LoadSceneAsync("Keyroom");
                break;
            default:
                break;
        }
    }

    IEnumerator VolFade()
    {
        while(AudioListener.volume > 0)
        {
            yield return new WaitForSeconds(0.01f);
            // Each step of roughly 0.01 s subtracts that frame's delta time, so volume falls from
            // 1 to 0 in about one second, well before the scene load starts 5 s in.
            AudioListener.volume -= Time.deltaTime;
        }
    }



}
