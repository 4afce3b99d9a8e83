/*
 * Lets the player pay two currency units to ride to the scene in sceneToGoTo, or plays an error
 * sound and a localized popup when they can't afford it. Interact deducts the fare and starts
 * SceneChange, which fades, pauses the player, shows a loading screen, saves progress and loads
 * the target scene eight seconds later while VolFade lowers the global volume. The isChanging flag
 * stops a second press from charging again or starting another transition.
 */
using System.Collections;
using System.Collections.Generic;
using GameManagement;
using UnityEngine;
using UnityEngine.SceneManagement;

public class busStopCallButton : MonoBehaviour, ICrosshair, IInteractive
{
    /// <summary>
    /// Set only by SceneChange and never cleared in this class.
    /// </summary>
    private bool isChanging = false;


    [SerializeField] private AudioSource bus;
    [SerializeField] private AudioSource error;
    public enum Scenes
    {
        apartment,
        city,
        restaurant,
        bossvents
    }

    public Scenes sceneToGoTo;
    public void Interact()
    {
        // Funds are checked before isChanging, so a press during the transition does nothing if
        // the player still has 2 or more, but still plays the error with less. For example,
        // currency 2 passes and drops to 0.
        if(progressManager.instance.currency >= 2)
        {
            if(!isChanging)
            {
                playerHudScript.instance.RemoveMoney(2);
                bus.Play();
                // The coroutine runs synchronously until its first yield, so isChanging is already
                // true when Interact returns.
                StartCoroutine(SceneChange());
            }
        }
        else
        {
            error.Play();
            // A language with no matching case shows no popup, so only the error sound plays.
            switch (progressManager.instance.language)
            {
                case "English":
                    UtilityScript.ContextPopup("Money", "You don't have enough to call a bus!");
                    break;
                case "Spanish":
                    UtilityScript.ContextPopup("Dinero", "No tienes suficiente dinero para el autobús.");
                    break;
                case "Portuguese":
                    UtilityScript.ContextPopup("Dinheiro", "Você não tem o suficiente para pegar um ônibus!");
                    break;
                case "Russian":
                    UtilityScript.ContextPopup("Деньги", "Вам не хватит на автобус!");
                    break;
                case "French":
                    UtilityScript.ContextPopup("Argent", "Tu n'as pas de quoi prendre le bus");
                    break;
                case "Turkish":
                    UtilityScript.ContextPopup("Para", "Bir otobüs çağırmak için yeterli paraya sahip değilsin!");
                    break;
                case "Simplified Chinese":
                    UtilityScript.ContextPopup("金钱", "现金不足，无法乘坐公交！");
                    break;
                case "Traditional Chinese":
                    UtilityScript.ContextPopup("錢", "你的錢不夠，無法搭公車！");
                    break;
                case "Korean":
                    UtilityScript.ContextPopup("돈", "돈이 부족해 버스를 부를 수 없습니다.");
                    break;
                case "Japanese":
                    UtilityScript.ContextPopup("所持金", "バスを呼ぶにはお金が足りません");
                    break;
                case "Italian":
                    UtilityScript.ContextPopup("Soldi", "Non hai abbastanza soldi per usare un autobus!");
                    break;
                case "German":
                    UtilityScript.ContextPopup("Geld", "Du hast nicht genug Geld, um einen Bus zu rufen!");
                    break;
                case "Polish":
                    UtilityScript.ContextPopup("Pieniądze", "Nie stać cię na autobus!");
                    break;
            }
        }
    }

    IEnumerator SceneChange()
    {
        progressManager.instance.lastScene = "City";
        isChanging = true;
        UtilityScript.FadeScene();
        UtilityScript.PausePlayer();
        Instantiate(Resources.Load<GameObject>("UI/Loading Screen"));
        progressManager.instance.SaveData();
        // The volume fade and loading start 3 seconds after the save, and the scene load is
        // requested 5 seconds after that, 8 seconds in total.
        yield return new WaitForSeconds(3.0f);
        UtilityScript.StartLoading();
        StartCoroutine(VolFade());
        yield return new WaitForSeconds(5.0f);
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
        }
    }

    IEnumerator VolFade()
    {
        // Each pass waits about 0.01 seconds, then lowers the global listener volume by the
        // frame's delta time until it reaches zero or below.
        while(AudioListener.volume > 0.0f)
        {
            yield return new WaitForSeconds(0.01f);
            AudioListener.volume -= Time.deltaTime;
        }
    }
}
