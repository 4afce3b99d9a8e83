/*
 * Oven start button. Start removes the out-of-order sign from day 2 on or in endless mode.
 * Interact either tells the oven to bake or shows a localized popup explaining why it won't. The
 * day is read once in Start, so Interact uses that cached value.
 */
using UnityEngine;
using UnityEngine.UI;

public class bakedGoodsButtonScript : MonoBehaviour, ICrosshair, IInteractive
{
    //Controls the baking in the Baked Goods Oven

    [SerializeField]
    bakedGoodsOvenScript bgo;
    /// <summary>
    /// This class never sets isTurnedOn; it gates baking from day 2 outside endless mode.
    /// </summary>
    public bool isTurnedOn;
    int day;

    void Start()
    {
        // The sign is found by its exact object name. It is destroyed only when the day or mode
        // check passes; otherwise it stays in the scene.
        GameObject oooSign = GameObject.Find("Out of Order Sign Oven");

        day = progressManager.instance.currentDay;

        //Destroy appliance issue sign on second day
        if(day >= 2 || burgerFarmManager.instance.EndlessMode)
        {
            Destroy(oooSign);
        }
    }

    public void Interact()
    {
        //Starts baking once the oven works (from the second day or in endless mode)
        if (isTurnedOn && day >= 2 || burgerFarmManager.instance.EndlessMode)
        {
            // && binds tighter than ||, so the test reads (isTurnedOn && day >= 2) || EndlessMode.
            // Endless mode bakes even with isTurnedOn false, while from day 2 the switch is also
            // required. For example, day 3 with isTurnedOn false and not endless falls through to
            // the last branch.
            bgo.StartBaking();
        }

        //If you havent gotten to that day yet, as to why the machine isnt turning on
        else if (day < 2)
        {
            // Reached only outside endless mode before day 2, whatever isTurnedOn holds. The
            // language is matched by exact name, and a language not listed here gets no popup at
            // all.
            switch (progressManager.instance.language)
            {
                case "English":
                    GameManagement.UtilityScript.ContextPopup("Out of Order", "This machine isn't working yet. Try again tomorrow");
                    break;
                case "Spanish":
                    GameManagement.UtilityScript.ContextPopup("Fuera de servicio", "Esta máquina sigue estropeada; vuelve a intentarlo mañana.");
                    break;
                case "Portuguese":
                    GameManagement.UtilityScript.ContextPopup("Não funciona", "Esta máquina ainda não está funcionando. Tente amanhã de novo");
                    break;
                case "Russian":
                    GameManagement.UtilityScript.ContextPopup("Не работает", "Этот аппарат еще не работает. Повторите попытку завтра.");
                    break;
                case "French":
                    GameManagement.UtilityScript.ContextPopup("Hors service", "Cette machine ne fonctionne pas encore. Réessaie demain");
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

        //If the appliances haven't been turned on yet
        else
        {
            // Reached outside endless mode from day 2 on while isTurnedOn is still false. Each
            // case passes a title and body text to ContextPopup; as above, an unlisted language
            // shows nothing.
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
