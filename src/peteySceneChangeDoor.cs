/*
 * A door that saves progress and loads one of several fixed scenes when the player interacts with
 * it. Interact starts the SceneChange coroutine unless a change is already running or
 * demonicPeteyAI reports Petey awake; in that case it shows a localized locked-door popup instead.
 * SceneChange records the return point in progressManager, fades and pauses the player, saves
 * progress and collectibles, fades global audio through VolFade and, after five seconds, loads the
 * scene chosen by sceneToGoTo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class peteySceneChangeDoor : MonoBehaviour, ICrosshair, IInteractive
{
    bool isChanging;
    /// <summary>
    /// When true, entranceName is stored as the last scene instead of the current scene's name.
    /// </summary>
    public bool enableBespokeEntrance;
    public string entranceName;
    /// <summary>
    /// Each value maps to a fixed scene name in SceneChange; a new value needs a matching case
    /// there, or the door loads nothing.
    /// </summary>
    public enum Scenes {apartment, city, restaurant, bossvents, warehouse, oob_misc_1, museum}
    public Scenes sceneToGoTo;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Interact()
    {
        // The same popup appears while a change is in progress, so repeated presses during the
        // five-second wait cannot start a second load.
        if(!isChanging && !demonicPeteyAI.instance.awake)
        {
            StartCoroutine(SceneChange());
        }
        else
        {
            // A language that matches no case shows no popup at all.
            switch (progressManager.instance.language)
            {
                //English
                case "English":

                    GameManagement.UtilityScript.ContextPopup("Locked Doors", "It won't budge!");
                    break;
                //Spanish
                case "Spanish":
                    GameManagement.UtilityScript.ContextPopup("Luces", "No funciona; usa la linterna.");
                    break;
                //Portuguese
                case "Portuguese":
                    GameManagement.UtilityScript.ContextPopup("Luzes", "Não quer ceder! Use sua lanterna");
                    break;
                //Russian
                case "Russian":
                    GameManagement.UtilityScript.ContextPopup("Свет", "Не сдвинется с места! Используйте фонарик.");
                    break;
                //French
                case "French":
                    GameManagement.UtilityScript.ContextPopup("Lumière", "L'interrupteur est coincé\u00A0! Utilise ta lampe-torche");
                    break;
                //Turkish
                case "Turkish":
                    GameManagement.UtilityScript.ContextPopup("Işıklar", "Yerinden oynamayacak! El fenerini kullan");
                    break;
                //Simplified Chinese
                case "Simplified Chinese":
                    GameManagement.UtilityScript.ContextPopup("灯", "没反应！赶紧打开手电筒吧");
                    break;
                //Traditional Chinese
                case "Traditional Chinese":
                    GameManagement.UtilityScript.ContextPopup("電燈", "一點反應也沒有！用你的閃光燈");
                    break;
                //Korean
                case "Korean":
                    GameManagement.UtilityScript.ContextPopup("조명", "꿈쩍도 안 합니다! 손전등을 사용하세요.");
                    break;
                //Japanese
                case "Japanese":
                    GameManagement.UtilityScript.ContextPopup("電気", "電気がつきません！懐中電灯を使ってください");
                    break;
                //Italian
                case "Italian":
                    GameManagement.UtilityScript.ContextPopup("Luci", "Non funziona! Usa la tua torcia.");
                    break;
                //German
                case "German":
                    GameManagement.UtilityScript.ContextPopup("Licht", "Geht nicht! Benutze deine Taschenlampe.");
                    break;
                //Polish
                case "Polish":
                    GameManagement.UtilityScript.ContextPopup("Światła", "Ani drgnie! Użyj latarki.");
                    break;
            }
            
        }
    }

    IEnumerator SceneChange()
    {
        // The player stays invincible for the whole transition, so nothing can hurt them during
        // the wait.
        playerHudScript.instance.invincible = true;
        // With a bespoke entrance but an empty entranceName, lastScene keeps its previous value.
        if (enableBespokeEntrance)
        {
            if(entranceName.Length > 0)
            {
                progressManager.instance.lastScene = entranceName;
            }
        }
        else
        {
            progressManager.instance.lastScene = SceneManager.GetActiveScene().name;
        }
        // Everything up to the first yield runs inside StartCoroutine, so isChanging is already
        // set before Interact returns.
        isChanging = true;
        GameManagement.UtilityScript.FadeScene();
        GameManagement.UtilityScript.PausePlayer();
        GameManagement.UtilityScript.StartLoading();
        Instantiate<GameObject>(Resources.Load<GameObject>("UI/Loading Screen"));
        // Both saves run before the wait, so the data is stored before the new scene starts
        // loading.
        progressManager.instance.SaveData();
        collectibleManager.instance.SaveData();
        StartCoroutine(VolFade());
        yield return new WaitForSeconds(5f);
        switch(sceneToGoTo)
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
        }
    }

    /// <summary>
    /// Each step waits at least one frame and then subtracts that frame's deltaTime. At 60 frames
    /// per second, about 0.0167 is removed per step, so a volume of 1 reaches zero in roughly one
    /// second, well inside the five-second wait.
    /// </summary>
    IEnumerator VolFade()
    {
        while(AudioListener.volume > 0)
        {
            yield return new WaitForSeconds(0.01f);
            AudioListener.volume -= Time.deltaTime;
        }
    }
}
