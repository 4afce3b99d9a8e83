/*
 * Main power switch for the restaurant's appliances. Interact toggles on and tells
 * applianceControlScript to enable or disable every appliance, while the Animator's "Power" bool
 * and a button sound follow the change. Toggling works only while the restaurant is open or
 * burgerFarmManager's acm flag is set. Otherwise a localized popup explains that appliances can
 * only be turned on during a shift. After each toggle, the Timing coroutine blocks further presses
 * for half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class applianceButton : MonoBehaviour, ICrosshair, IInteractive
{
    private Animator anim;
    public bool on;
    private bool canUse;
    private AudioSource button;
    [SerializeField] private grilltopScript[] grilltops;
    public void Interact()
    {
        // canUse is false during the 0.5 second Timing window, so presses in that window are
        // ignored.
        if (canUse == true)
        {
            // The acm flag lets the switch work even when the restaurant is closed.
            if (burgerFarmManager.instance.isOpen == true || burgerFarmManager.instance.acm)
            {
                if (on == false)
                {
                    on = true;
                    applianceControlScript.instance.EnableAppliances();
                    anim.SetBool("Power", true);
                }
                else if (on == true)
                {
                    on = false;
                    applianceControlScript.instance.DisableAppliances();
                    anim.SetBool("Power", false);
                }
                // The lockout starts only after a real toggle. A refused press while closed does
                // not start it.
                StartCoroutine(Timing());

                button.Play();
            }
            else if (burgerFarmManager.instance.isOpen != true)
            {
                // The popup text is chosen from progressManager's language string. A language not
                // listed here shows no popup.
                switch (progressManager.instance.language)
                {
                    case "English":
                    GameManagement.UtilityScript.ContextPopup("Restaurant Management", "You can only turn on appliances during your shift");
                    break;

                    case "Spanish":
                    GameManagement.UtilityScript.ContextPopup("Gestión del restaurante", "Solo puedes encender las máquinas durante tu turno.");
                    break;

                    case "Portuguese":
                    GameManagement.UtilityScript.ContextPopup("Gerenciamento de restaurante", "Você só pode ligar os aparelhos durante o seu turno");
                    break;

                    case "Russian":
                    GameManagement.UtilityScript.ContextPopup("Управление рестораном", "Вы можете включать приборы только во время своей смены.");
                    break;

                    case "French":
                    GameManagement.UtilityScript.ContextPopup("Direction du restaurant", "Tu ne peux allumer les appareils que durant ta période de travail");
                    break;

                    case "Turkish":
                    GameManagement.UtilityScript.ContextPopup("Restoran Yönetimi", "Elektrikli aletleri yalnızca vardiyan sırasında çalıştırabilirsin");
                    break;

                    case "Simplified Chinese":
                    GameManagement.UtilityScript.ContextPopup("餐厅运营", "你只可以在上班期间开启电器");
                    break;

                    case "Traditional Chinese":
                    GameManagement.UtilityScript.ContextPopup("餐廳管理", "你只能在值班期間啟動電器");
                    break;

                    case "Korean":
                    GameManagement.UtilityScript.ContextPopup("식당 경영", "기기는 근무 중에만 켤 수 있습니다.");
                    break;

                    case "Japanese":
                    GameManagement.UtilityScript.ContextPopup("レストラン管理", "勤務中のみ主電源スイッチをオンにできます");
                    break;

                    case "Italian":
                    GameManagement.UtilityScript.ContextPopup("Gestione ristorante", "Puoi accendere le attrezzature solo durante il tuo turno");
                    break;

                    case "German":
                    GameManagement.UtilityScript.ContextPopup("Restaurantmanagement", "Die Geräte können nur während deiner Schicht eingeschaltet werden.");
                    break;

                    case "Polish":
                    GameManagement.UtilityScript.ContextPopup("Zarządzanie restauracją", "Urządzenia możesz włączać tylko na swojej zmianie.");
                    break;
                }
            }
        }
    }
    /// <summary>
    /// canUse starts true, so the first press works without waiting.
    /// </summary>
    void Start()
    {
        anim = GetComponent<Animator>();
        canUse = true;
        button = GetComponent<AudioSource>();
    }


    // Update is called once per frame
    void Update()
    {

    }
    
    /// <summary>
    /// Clears canUse, waits 0.5 seconds, then sets it again. This is the whole cooldown between
    /// toggles.
    /// </summary>
    IEnumerator Timing()
    {
        canUse = false;
        yield return new WaitForSeconds(0.5f);
        canUse = true;
    }
}
