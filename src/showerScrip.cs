/*
 * Turns a shower into a timed interaction and a healing zone. Interact starts the water, sound and
 * steam effects and a coroutine that stops the water and steam after 10.3 seconds. While showering
 * is set, a restart is blocked and further presses show a localized popup instead. Separately,
 * trigger enter and exit track whether the object named Main Character stands in the volume, and
 * Update uses that flag to grant energy and health on a two-second countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class showerScrip : MonoBehaviour, ICrosshair, IInteractive
{
    /// <summary>
    /// Set and cleared by the trigger callbacks when the collider's name matches Main Character; it
    /// is public, so other code can read or change it too.
    /// </summary>
    public bool inShower;

    [SerializeField] private ParticleSystem showerVFX;

    [SerializeField] private ParticleSystem showerSteam;

    [SerializeField] private AudioSource showerSFX;



    /// <summary>
    /// True from the moment Interact starts the effects until ShowerTimer clears it; while it is
    /// true, Interact only shows the popup.
    /// </summary>
    private bool showering;

    /// <summary>
    /// Seconds left until the next energy and health grant; it counts down only while inShower is
    /// true.
    /// </summary>
    private float inshowerTimer;
    // Start is called before the first frame update
    void Start()
    {
        inshowerTimer = 2;
    }

    // Update is called once per frame
    void Update()
    {
        if (inShower == true)
        {
            // The timer is not reset on exit, so leaving with 0.5 seconds left and coming back
            // resumes from 0.5. Healing depends on inShower alone, not on showering.
            inshowerTimer -= Time.deltaTime;
            if (inshowerTimer <= 0 && inShower == true)
            {
                playerHudScript.instance.AddEnergy();
                playerHudScript.instance.AddHealth();
                // Resetting to 2 gives one grant per two seconds of standing, so about 6 seconds
                // inside yields three AddEnergy and three AddHealth calls.
                inshowerTimer = 2;
            }
        }
        
     
    }

    private void OnTriggerEnter(Collider other)
    {
        // Matching is by exact object name, so a renamed player object or any other collider is
        // ignored.
        if (other.transform.name == "Main Character")
        {        inShower = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.transform.name == "Main Character")
        {
            inShower = false;
        }
    }


    public void Interact()
    {
        // Guarding on showering keeps a second press from starting another ShowerTimer while the
        // first is still pending.
        if (!showering) {
            showering = true; 
            showerVFX.Play();
            showerSFX.Play();
            showerSteam.Play();
            StartCoroutine(ShowerTimer());
        }
        else
        {
            // Only the listed language strings produce a popup; any other value falls through and
            // shows nothing.
            switch (progressManager.instance.language)
            {
                case "English":
                    GameManagement.UtilityScript.ContextPopup("Shower", "it's already running, stand in it to relax");
                    break;

                case "Spanish":
                    GameManagement.UtilityScript.ContextPopup("Ducha", "El agua ya está corriendo. Métete y relájate.");
                    break;

                case "Portuguese":
                    GameManagement.UtilityScript.ContextPopup("Chuveiro", "Já está ligado, é só entrar e relaxar!");
                    break;

                case "Russian":
                    GameManagement.UtilityScript.ContextPopup("Душ", "Он уже работает. Встаньте под него, чтобы расслабиться!");
                    break;

                case "French":
                    GameManagement.UtilityScript.ContextPopup("Douche", "Elle fonctionne déjà, mets-toi juste sous le jet d'eau");
                    break;

                case "Turkish":
                    GameManagement.UtilityScript.ContextPopup("Duş", "Zaten akıyor, rahatlamak için içinde dur!");
                    break;

                case "Simplified Chinese":
                    GameManagement.UtilityScript.ContextPopup("淋浴间", "已经在放水了，直接进去洗个痛快！");
                    break;

                case "Traditional Chinese":
                    GameManagement.UtilityScript.ContextPopup("洗澡", "已經出水了，站進去享受一下吧！");
                    break;

                case "Korean":
                    GameManagement.UtilityScript.ContextPopup("샤워", "이미 물이 나오고 있습니다. 들어가서 피로를 푸세요!");
                    break;

                case "Japanese":
                    GameManagement.UtilityScript.ContextPopup("シャワー", "正常に作動しています。シャワーをあびてリラックスしましょう！");
                    break;

                case "Italian":
                    GameManagement.UtilityScript.ContextPopup("Doccia", "L'acqua sta già scorrendo, entraci e rilassati!");
                    break;

                case "German":
                    GameManagement.UtilityScript.ContextPopup("Dusche", "Das Wasser läuft schon. Stell dich rein und entspann dich!");
                    break;

                case "Polish":
                    GameManagement.UtilityScript.ContextPopup("Prysznic", "Woda już się leje, stań pod nim i się odpręż!");
                    break;
            }
        }
    }
    IEnumerator ShowerTimer()
    {
        // After 10.3 seconds the water and steam particles stop and showering clears, so the next
        // Interact starts a new cycle.
        yield return new WaitForSeconds(10.3f);
        showerVFX.Stop();
        showerSteam.Stop();
        showering = false;
    }
}
