/*
 * Runs a ringing handset that appears only on day 0, before the player has worked and before it
 * has been answered in an earlier session. Start checks those three conditions, then either starts
 * the ring sound and a blinking light or removes the object at once. Interact answers the phone.
 * It stops the ring and the blink, stores a persistent flag so the phone does not return, and
 * plays the first conversation clip through the boss call manager. It then shows a localized popup
 * and destroys itself. The blink coroutine handle and isRinging carry state from Start to
 * Interact.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class phoneScript : MonoBehaviour, ICrosshair, IInteractive
{
    public void Interact()
    {
        // Only a ringing phone responds, and Interact clears the flag below, so a second call in
        // the same frame does nothing.
        if (isRinging)
        {
            sub.subdelay();
            // Stopping the stored handle ends the endless Blink loop. The light is then forced off
            // because the loop may have stopped while it was lit.
            StopCoroutine(blink);
            blinkLight.enabled = false;
            isRinging = false;
            phoneRing.Stop();
            // The flag is written only on day 0, the only day Start lets the phone ring. Start
            // reads it back so that an answered phone is removed on later loads.
            if (currentDay == 0)
            {
                FileBasedPrefs.SetInt("day2phone", 1);
            }
            // If the equip sound is a child of this object, detaching it keeps it from being
            // destroyed with the phone a few lines later, so its clip can finish.
            equipSound.transform.parent = null;
            equipSound.Play();
            // phoneConvos must hold at least one clip. The same first clip is also assigned to
            // phoneSource in Start.
            bossPhonecallManager.instance.PlayCall(phoneConvos[0]);

            // A language string that matches no case shows no popup, but the phone is still
            // destroyed.
            switch (progressManager.instance.language)
            {
                case "English":
                    GameManagement.UtilityScript.ContextPopup("The Communicator", "Your boss will chime in now and then, be sure to listen closely!");
                    break;
                case "Spanish":
                    GameManagement.UtilityScript.ContextPopup("Comunicador", "Tu jefe se pondrá en contacto contigo de vez en cuando, así que presta atención.");
                    break;
                case "Portuguese":
                    GameManagement.UtilityScript.ContextPopup("O Comunicador", "Seu chefe vai dar instruções de vez em quando, preste bastante atenção");
                    break;
                case "Russian":
                    GameManagement.UtilityScript.ContextPopup("Рация", "Ваш босс будет звонить время от времени. Слушайте внимательно.");
                    break;
                case "French":
                    GameManagement.UtilityScript.ContextPopup("Communicateur", "Ton patron te contacte de temps en temps. Écoute bien ce qu'il a à te dire");
                    break;
                case "Turkish":
                    GameManagement.UtilityScript.ContextPopup("İletişim Cihazı", "Patronun ara sıra lafa karışacak, mutlaka dikkatli dinle");
                    break;
                case "Simplified Chinese":
                    GameManagement.UtilityScript.ContextPopup("通讯设备", "老板会时不时联系你，记得听仔细了");
                    break;
                case "Traditional Chinese":
                    GameManagement.UtilityScript.ContextPopup("對講機", "你的老闆不時會說話，請務必仔細聽");
                    break;
                case "Korean":
                    GameManagement.UtilityScript.ContextPopup("통신기", "상사가 때때로 호출할 테니 귀를 열어두세요.");
                    break;
                case "Japanese":
                    GameManagement.UtilityScript.ContextPopup("「通信機", "これからボスが話しかけてくるでしょう。よく聞きましょう");
                    break;
                case "Italian":
                    GameManagement.UtilityScript.ContextPopup("Il comunicatore", "Il tuo capo interverrà di tanto in tanto. Ascolta attentamente");
                    break;
                case "German":
                    GameManagement.UtilityScript.ContextPopup("Das Funkgerät", "Dein Boss wird wohl immer mal wieder durchklingeln. Merk dir gut, was er dir sagt.");
                    break;
                case "Polish":
                    GameManagement.UtilityScript.ContextPopup("Komunikator", "Od czasu do czasu odezwie się twój szef. Uważnie go wtedy słuchaj.");
                    break;
                default:
                    break;
            }
            
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        currentDay = progressManager.instance.currentDay;
        hashap = FileBasedPrefs.GetInt("day2phone", 0);
        // All three must hold: day 0, no stored day2phone flag (it defaults to 0), and the player
        // has not yet worked.
        if (currentDay == 0 && hashap == 0 && progressManager.instance.hasWorked == 0)
        {
            blink = StartCoroutine(Blink());
            isRinging = true;
            phoneSource.clip = phoneConvos[0];
            phoneRing.Play();
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    private void Update()
    {

    }

    IEnumerator Blink()
    {
        // Runs until Interact stops it, giving one second lit and one second dark in a two-second
        // cycle.
        while (true)
        {
            blinkLight.enabled = true;
            yield return new WaitForSeconds(1f);
            blinkLight.enabled = false;
            yield return new WaitForSeconds(1f);
        }
    }

    [SerializeField]
    AudioClip[] phoneConvos;
    [SerializeField]
    AudioSource phoneRing;
    [SerializeField]
    AudioSource phoneSource;
    [SerializeField]
    MeshRenderer blinkLight;
    [SerializeField]
    AudioSource equipSound;

    int currentDay;
    int hashap;
    bool isRinging;

    Coroutine blink;
    
    [SerializeField]
    specialSubScript sub;
}
