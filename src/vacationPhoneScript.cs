/*
 * Runs a phone that the player answers through two scripted calls. StartRinging or StartSecondCall
 * sets it ringing, and Interact answers it: the ring stops and the call audio plays. The first
 * answer (callIndex 0) schedules bungalowSceneManager's Weeks step. The second (callIndex 1)
 * schedules nukeScript's Nuke and then WGO. Interacting while it is not ringing shows a localized
 * popup instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class vacationPhoneScript : MonoBehaviour, ICrosshair, IInteractive
{
    public static vacationPhoneScript instance;
    public bool ringing;
    [SerializeField] private AudioSource ring;
    [SerializeField] private AudioSource phonecall;
    [SerializeField] private AudioClip secondCall;
    
    /// <summary>
    /// Counts answered calls. Interact reads it before incrementing, so it decides which delayed
    /// sequence starts.
    /// </summary>
    public int callIndex;

    /// <summary>
    /// Becomes true once the current call is answered, and Interact ignores input while it is set.
    /// Only StartSecondCall clears it, so calling StartRinging after an answer leaves the phone
    /// unanswerable.
    /// </summary>
    bool hashap = false;

    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void StartRinging()
    {
        ring.Play();
        ringing = true;
    }

    /// <summary>
    /// Swaps in the secondCall clip before ringing, so the next answer plays it. It also clears
    /// hashap so Interact accepts that answer.
    /// </summary>
    public void StartSecondCall()
    {
        phonecall.clip = secondCall;
        ring.Play();
        ringing = true;
        hashap = false;
    }

    public void Interact()
    {
        if (hashap) return;

        if (ringing)
        {
            ring.Stop();
            phonecall.Play();

            // The first answer (0) cues Weeks and the second (1) cues the nuke sequence. Any later
            // answer plays the call audio but starts neither coroutine.
            if (callIndex == 0)
                StartCoroutine(CueWeeks());
                
            hashap = true;
            ringing = false;

            if (callIndex == 1)
                StartCoroutine(CueNuke());
            
            callIndex++;
        }

        else
        {
            // A language string with no matching case shows no popup.
            switch (progressManager.instance.language)
      {
            case "English":
            GameManagement.UtilityScript.ContextPopup("Telephone", "It's not ringing");
            break;

            case "Spanish":
            GameManagement.UtilityScript.ContextPopup("Teléfono", "No está llamando nadie.");
            break;

            case "Portuguese":
            GameManagement.UtilityScript.ContextPopup("Telefone", "Não está tocando");
            break;

            case "Russian":
            GameManagement.UtilityScript.ContextPopup("Телефон", "Он не звонит.");
            break;

            case "French":
            GameManagement.UtilityScript.ContextPopup("Téléphone", "Il ne sonne pas");
            break;

            case "Turkish":
            GameManagement.UtilityScript.ContextPopup("Telefon", "Çalmıyor");
            break;

            case "Simplified Chinese":
            GameManagement.UtilityScript.ContextPopup("电话", "现在没人打电话给你");
            break;

            case "Traditional Chinese":
            GameManagement.UtilityScript.ContextPopup("電話", "這不會響");
            break;

            case "Korean":
            GameManagement.UtilityScript.ContextPopup("전화기", "울리고 있지 않습니다.");
            break;

            case "Japanese":
            GameManagement.UtilityScript.ContextPopup("電話", "電話は鳴っていない");
            break;

            case "Italian":
            GameManagement.UtilityScript.ContextPopup("Telefono", "Non squilla");
            break;

            case "German":
            GameManagement.UtilityScript.ContextPopup("Telefon", "Klingelt gerade nicht.");
            break;

            case "Polish":
            GameManagement.UtilityScript.ContextPopup("Telefon", "Nie dzwoni.");
            break;
        }
            
        }

    }

    IEnumerator CueWeeks()
    {
        yield return new WaitForSeconds(14.3f);
        bungalowSceneManager.instance.Weeks();
    }

    /// <summary>
    /// Calls Nuke 35 seconds after the second answer, then WGO 7 seconds later, 42 seconds in
    /// total.
    /// </summary>
    IEnumerator CueNuke()
    {
        yield return new WaitForSeconds(35f);
        nukeScript.instance.Nuke();
        
        yield return new WaitForSeconds(7f);
        bungalowSceneManager.instance.WGO();
    }
}
