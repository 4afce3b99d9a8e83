/*
 * A bell at the malt station. Each interaction plays its sound. If maltAssemblyScript holds a cup,
 * the bell releases it; otherwise it shows a localized hint about what the bell does.
 */
using UnityEngine;

public class maltStationBell : MonoBehaviour, ICrosshair, IInteractive
{
    public void Interact()
    {
        bell.Play();
        // Release comes first; the hint appears only when the board is empty.
        if (maltAssemblyScript.instance.hasPlate)
        {
            maltAssemblyScript.instance.ReleaseMalt();
            return;
        }
        // With an unmatched language only the bell sound plays.
        switch(progressManager.instance.language)
        {
            case "English":
                GameManagement.UtilityScript.ContextPopup("Malt Station", "Press this bell to release the malt from the board");
                break;

            case "Spanish":
                GameManagement.UtilityScript.ContextPopup("Máquina de batidos", "Pulsa la campana para indicar que el batido está listo");
                break;

            case "Portuguese":
                GameManagement.UtilityScript.ContextPopup("Estação do milk-shake", "Aperte este sino para soltar o milk-shake da estação");
                break;

            case "Russian":
                GameManagement.UtilityScript.ContextPopup("Солодовый аппарат", "Позвоните в звонок, чтобы сбросить стакан с доски");
                break;

            case "French":
                GameManagement.UtilityScript.ContextPopup("Machine à milk-shake", "Appuie sur cette cloche pour libérer le milk-shake");
                break;

            case "Turkish":
                GameManagement.UtilityScript.ContextPopup("Malt İstasyonu", "Tahtadan maltı çıkarmak için bu zile bas");
                break;

            case "Simplified Chinese":
                GameManagement.UtilityScript.ContextPopup("奶昔站", "按这个铃铛可让奶昔从制作台流出");
                break;

            case "Traditional Chinese":
                GameManagement.UtilityScript.ContextPopup("麥芽酒餐台", "按下這個鈴即可從桌台送出麥芽酒！");
                break;

            case "Korean":
                GameManagement.UtilityScript.ContextPopup("밀크쉐이크 조리대", "이 벨을 누르면 보드에서 밀크쉐이크가 분리됩니다");
                break;

            case "Japanese":
                GameManagement.UtilityScript.ContextPopup("ミルクステーション", "ベルを押すと、シェイクが出てきます");
                break;

            case "Italian":
                GameManagement.UtilityScript.ContextPopup("Postazione frappè", "Premi questo campanello per liberare il frappè dal tavolo");
                break;

            case "German":
                GameManagement.UtilityScript.ContextPopup("Malzstation", "Drücke diese Klingel, um das Malz freizugeben");
                break;

            case "Polish":
                GameManagement.UtilityScript.ContextPopup("Stacja koktajlowa", "Naciśnij dzwonek, aby koktajl opuścił blat");
                break;
        }

    }

    private void Start()
    {
        // Needs an AudioSource on the same GameObject, or bell.Play in Interact throws; Interact
        // before Start would also find bell unset.
        bell = GetComponent<AudioSource>();
    }

    private AudioSource bell;
}
