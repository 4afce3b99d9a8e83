/*
 * Runs a fryer basket that takes a fry bag or nugget bag on collision, fries it for a fixed time
 * and hands the result to the hot tray. OnCollisionEnter checks the day, endless mode and the on
 * switch, shows the bag's model, destroys the bag and calls DunkFood, which starts CookingProcess;
 * when blocked it shows a localized popup. CookingProcess loops the frying sound and animation for
 * 50 seconds, then marks the basket cooked. Interact on a cooked basket refills the matching
 * hotTrayScript pile and clears the flags so a new bag can go in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class fryerBasketScript : MonoBehaviour, ICrosshair, IInteractive
{
    /// <summary>
    /// Set by DunkFood and cleared only in Interact, so it stays true through the cooked state and
    /// keeps new bags out until the food is collected.
    /// </summary>
    public bool isFrying;
    /// <summary>
    /// Set when the wait in CookingProcess ends; Interact does nothing until then.
    /// </summary>
    public bool isCooked;
    /// <summary>
    /// At most one of these is true, since a bag is only taken while both are false.
    /// </summary>
    public bool hasFries, hasNugs;
    //decide which sprites to activate
    private Animator anim;
    /// <summary>
    /// Index 0 is the fries model and index 1 the nugget model.
    /// </summary>
    [SerializeField]
    private GameObject[] foodModel;
    //activate when food dunked
    private AudioSource source;
    /// <summary>
    /// Index 0 is the frying clip, also looped during cooking; index 1 plays when the food is
    /// collected.
    /// </summary>
    [SerializeField]
    private AudioClip[] sounds;
    /// <summary>
    /// Found through the object named "Hot Tray" in Start; without that object, or without a
    /// hotTrayScript on it, Start throws.
    /// </summary>
    private hotTrayScript hotTray;
    public bool isTurnedOn;
    /// <summary>
    /// Cached once in Start, so a change of day during the scene is not seen here.
    /// </summary>
    private int day;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        source = GetComponent<AudioSource>();
        hotTray = GameObject.Find("Hot Tray").GetComponent<hotTrayScript>();
        GameObject sign = GameObject.Find("Out of Order Sign Fryer");

        day = progressManager.instance.currentDay;

        // From day 1 on, or in endless mode, the sign goes; otherwise it stays and collisions get
        // the out-of-order popup.
        if (day >= 1 || burgerFarmManager.instance.EndlessMode)
        {
            Destroy(sign);
        }
    }

    /// <summary>
    /// Does nothing until cooking ends; then plays the collect sound, refills the tray for
    /// whichever food was fried and hides that model.
    /// </summary>
    public void Interact()
    {
        if (isCooked == true)
        {
            source.clip = sounds[1];
            source.Play();
            isCooked = false;
            if (hasFries)
            {
                // RefreshItem sets the tray's fries count to 5 and shows the full pile, whatever
                // was left on the tray before.
                hotTray.RefreshItem("fries");
                foodModel[0].SetActive(false);
                hasFries = false;
                isCooked = false;
                isFrying = false;

            }
            
            if (hasNugs)
            {
                hotTray.RefreshItem("nugs");
                foodModel[1].SetActive(false);
                hasNugs = false;
                isCooked = false;
                isFrying = false;
                
            }
        }
    }

    private void OnCollisionEnter(Collision c)
    {
        // && binds tighter than ||, so in endless mode bags are accepted whether or not the fryer
        // is on or the day is at least 1.
        if (isTurnedOn == true && day >= 1 || burgerFarmManager.instance.EndlessMode)
        {
            // The name must match exactly and the basket must be idle and empty; once the fries
            // block sets hasFries, the nugget check below fails, so one collision takes at most
            // one bag.
            if (c.transform.name == "Fry Bag" && isFrying == false && hasFries == false && hasNugs == false)
            {
                hasFries = true;

                foodModel[0].SetActive(true);
                // The bag is consumed, and from here the basket's own model stands for the food.
                Destroy(c.transform.gameObject);
                source.clip = sounds[0];
                source.Play();
                DunkFood();
            }

            if (c.transform.name == "Nug Bag" && isFrying == false && hasFries == false && hasNugs == false)
            {
                hasNugs = true;

                foodModel[1].SetActive(true);
                Destroy(c.transform.gameObject);
                source.clip = sounds[0];
                source.Play();
                DunkFood();
            }
        }
        else
        {
            // Reached only outside endless mode; day 0 or below gets the not-yet-working text, and
            // any later day means the fryer is switched off.
            if (day <= 0)
            {
                // A language string with no matching case shows no popup at all.
                switch (progressManager.instance.language)
                {
                    case "English":
                        GameManagement.UtilityScript.ContextPopup("Out of Order", "This machine isn't working yet. Try again tomorrow");
                        break;
                    case "Spanish":
                        GameManagement.UtilityScript.ContextPopup("Fuera de servicio", "Esta máquina sigue estropeada; vuelve a intentarlo mañana.");
                        break;
                    case "French":
                        GameManagement.UtilityScript.ContextPopup("Hors service", "Cette machine ne fonctionne pas encore. Réessaie demain");
                        break;
                    case "Portuguese":
                        GameManagement.UtilityScript.ContextPopup("Não funciona", "Esta máquina ainda não está funcionando. Tente amanhã de novo");
                        break;
                    case "Russian":
                        GameManagement.UtilityScript.ContextPopup("Не работает", "Этот аппарат еще не работает. Повторите попытку завтра.");
                        break;
                    case "Turkish":
                        GameManagement.UtilityScript.ContextPopup("Bozuk", "Bu makine henüz çalışmıyor. Yarın tekrar dene");
                        break;
                    case "Simplified Chinese":
                        GameManagement.UtilityScript.ContextPopup("故障中", "机器不起作用。明天再试试吧。");
                        break;
                    case "Traditional Chinese":
                        GameManagement.UtilityScript.ContextPopup("故障", "這部機器無法運作了。明天再試試");
                        break;
                    case "Korean":
                        GameManagement.UtilityScript.ContextPopup("고장", "아직 작동하지 않습니다. 내일 다시 시도해보세요.");
                        break;
                    case "Japanese":
                        GameManagement.UtilityScript.ContextPopup("故障中", "現在故障中です。また明日試してみてください");
                        break;
                    case "Italian":
                        GameManagement.UtilityScript.ContextPopup("Fuori servizio", "Questa macchina non funziona ancora. Riprova domani.");
                        break;
                    case "German":
                        GameManagement.UtilityScript.ContextPopup("Außer Betrieb", "Dieses Gerät funktioniert noch nicht. Versuch es morgen noch einmal.");
                        break;
                    case "Polish":
                        GameManagement.UtilityScript.ContextPopup("Nie działa", "Ta maszyna jeszcze nie działa. Spróbuj ponownie jutro.");
                        break;
                }
            }
            else
            {

                switch (progressManager.instance.language)
                {
                    case "English":
                        GameManagement.UtilityScript.ContextPopup("Appliance Control", "You need to turn the appliances on");
                        break;
                    case "Spanish":
                        GameManagement.UtilityScript.ContextPopup("Control de máquinas", "Tienes que encender las máquinas. Hazlo con el botón amarillo que hay junto al reloj.");
                        break;
                    case "Portuguese":
                        GameManagement.UtilityScript.ContextPopup("Controle de aparelhos", "Você precisa ligar os aparelhos (Appliances)!");
                        break;
                    case "Russian":
                        GameManagement.UtilityScript.ContextPopup("Управление приборами", "Нужно включить приборы!");
                        break;
                    case "French":
                        GameManagement.UtilityScript.ContextPopup("Allumage des appareils", "Tu dois allumer les appareils\u00A0!");
                        break;
                    case "Turkish":
                        GameManagement.UtilityScript.ContextPopup("Elektrikli Aletler Kontrolü", "Elektrikli aletleri çalıştırman gerek!");
                        break;
                    case "Simplified Chinese":
                        GameManagement.UtilityScript.ContextPopup("电器操作", "你需要打开电器设备！");
                        break;
                    case "Traditional Chinese":
                        GameManagement.UtilityScript.ContextPopup("電器控制", "你需要啟動電器！");
                        break;
                    case "Korean":
                        GameManagement.UtilityScript.ContextPopup("기기 제어", "기기를 켜야 합니다!");
                        break;
                    case "Japanese":
                        GameManagement.UtilityScript.ContextPopup("主電源コントロール", "主電源をオンにする必要があります！");
                        break;
                    case "Italian":
                        GameManagement.UtilityScript.ContextPopup("Controllo attrezzature", "Devi accendere le attrezzature!");
                        break;
                    case "German":
                        GameManagement.UtilityScript.ContextPopup("Geräteschalter (Appliances)", "Du musst die Geräte einschalten!");
                        break;
                    case "Polish":
                        GameManagement.UtilityScript.ContextPopup("Sterowanie urządzeniami", "Musisz włączyć urządzenia!");
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Sets isFrying at once, so further bags are rejected before the coroutine has even started
    /// waiting.
    /// </summary>
    void DunkFood()
    {
        isFrying = true;
        StartCoroutine(CookingProcess());
    }

    /// <summary>
    /// Restarts sounds[0] with looping on so it repeats for the whole 50 seconds, and holds the
    /// "Dunk" animator flag for the same span.
    /// </summary>
    IEnumerator CookingProcess()
    {
        source.loop = true;
        anim.SetBool("Dunk", true);
        source.clip = sounds[0];
        source.Play();
        yield return new WaitForSeconds(50f);
        anim.SetBool("Dunk", false);
        // Cooked food waits in the basket with no time limit; isFrying stays true until Interact
        // collects it.
        isCooked = true;
        source.Stop();
        source.loop = false;
        yield return new WaitForSeconds(1f);
    }
}
