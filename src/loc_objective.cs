/*
 * Translates a fixed set of English objective captions into the player's chosen language and sends
 * them on again. The TextMeshProUGUI on the same GameObject is read as a key. When it exactly
 * equals one of four English captions, the language name held by progressManager.instance picks
 * the translation. The work caption goes to playerHudScript.instance.SetObjective, and the other
 * three go to the static AssignObjective of the utility class. The check runs once in Start and
 * again whenever another script calls ForceRefresh through the static instance.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Michsky.UI.ModernUIPack;
using gameManagement = GameManagement.UtilityScript;

/// <summary>
/// Needs a TextMeshProUGUI on the same GameObject, because every comparison reads its text without
/// a null check.
/// </summary>
public class loc_objective : MonoBehaviour
{
    /// <summary>
    /// Awake overwrites this field, so it always refers to the most recently awakened copy of the
    /// component. Other scripts use it to reach ForceRefresh without holding a reference.
    /// </summary>
    public static loc_objective instance;
    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        // Start runs after the Awake calls of objects in the scene. progressManager.instance and
        // playerHudScript.instance are dereferenced here with no null check.
        ForceRefresh();
    }
    /// <summary>
    /// Compares the current caption against each English key in turn, using exact, case-sensitive
    /// string equality. If the text matches no key, or the language is not one of the thirteen
    /// listed cases, nothing is sent. For example, text "GO HOME" with language "German" sends "Geh
    /// nach Hause" to AssignObjective. GetComponent runs again for each comparison, so one call can
    /// do up to four lookups.
    /// </summary>
    public void ForceRefresh()
    {
        if (GetComponent<TextMeshProUGUI>().text == "GO TO WORK")
        {
            // Only this branch goes through the HUD script's SetObjective; the other three use
            // AssignObjective, so a change to how objectives are shown has to cover both paths.
            switch (progressManager.instance.language)
            {
                case "English":
                    playerHudScript.instance.SetObjective("GO TO WORK");
                    break;
                case "Spanish":
                    playerHudScript.instance.SetObjective("Ve a trabajar");
                    break;
                case "Portuguese":
                    playerHudScript.instance.SetObjective("Vá trabalhar");
                    break;
                case "Russian":
                    playerHudScript.instance.SetObjective("Идите на работу");
                    break;
                case "French":
                    playerHudScript.instance.SetObjective("Aller au travail");
                    break;
                case "Turkish":
                    playerHudScript.instance.SetObjective("İşe git");
                    break;
                case "Simplified Chinese":
                    playerHudScript.instance.SetObjective("前去工作");
                    break;
                case "Traditional Chinese":
                    playerHudScript.instance.SetObjective("去上班");
                    break;
                case "Korean":
                    playerHudScript.instance.SetObjective("출근하기");
                    break;
                case "Japanese":
                    playerHudScript.instance.SetObjective("仕事に向かおう");
                    break;
                case "German":
                    playerHudScript.instance.SetObjective("Geh zur Arbeit.");
                    break;
                case "Italian":
                    playerHudScript.instance.SetObjective("Vai a lavorare");
                    break;
                case "Polish":
                    playerHudScript.instance.SetObjective("Idź do pracy");
                    break;
            }
        }
        else if (GetComponent<TextMeshProUGUI>().text == "GO HOME")
        {
            // Language names must match progressManager.instance.language exactly, including
            // capitalisation and the space in the two Chinese names. There is no default case, so
            // any other spelling sends nothing.
            switch (progressManager.instance.language)
            {
                case "English":
                    gameManagement.AssignObjective("GO HOME");
                    break;
                case "Spanish":
                    gameManagement.AssignObjective("Vete a casa");
                    break;
                case "Portuguese":
                    gameManagement.AssignObjective("Vá para casa");
                    break;
                case "Russian":
                    gameManagement.AssignObjective("Идите домой");
                    break;
                case "French":
                    gameManagement.AssignObjective("Rentrer à la maison");
                    break;
                case "Turkish":
                    gameManagement.AssignObjective("Eve git");
                    break;
                case "Simplified Chinese":
                    gameManagement.AssignObjective("回家");
                    break;
                // In this branch Simplified and Traditional Chinese send the same caption, unlike
                // the other three branches.
                case "Traditional Chinese":
                    gameManagement.AssignObjective("回家");
                    break;
                case "Korean":
                    gameManagement.AssignObjective("집에 가기");
                    break;
                case "Japanese":
                    gameManagement.AssignObjective("アパートに帰ろう");
                    break;
                case "German":
                    gameManagement.AssignObjective("Geh nach Hause");
                    break;
                case "Italian":
                    gameManagement.AssignObjective("Vai a casa");
                    break;
                case "Polish":
                    gameManagement.AssignObjective("Idź do domu");
                    break;
            }
        }
        else if (GetComponent<TextMeshProUGUI>().text == "GO TO SLEEP")
        {
            // Adding a caption means adding another else-if key with a full set of thirteen cases.
            // The key must be the exact English text the component shows before translation.
            switch (progressManager.instance.language)
            {
                case "English":
                    gameManagement.AssignObjective("GO TO SLEEP");
                    break;
                case "Spanish":
                    gameManagement.AssignObjective("Vete a dormir");
                    break;
                case "Portuguese":
                    gameManagement.AssignObjective("Vá dormir");
                    break;
                case "Russian":
                    gameManagement.AssignObjective("Ложитесь спать");
                    break;
                case "French":
                    gameManagement.AssignObjective("Aller dormir");
                    break;
                case "Turkish":
                    gameManagement.AssignObjective("Uyu");
                    break;
                case "Simplified Chinese":
                    gameManagement.AssignObjective("睡觉");
                    break;
                case "Traditional Chinese":
                    gameManagement.AssignObjective("睡覺");
                    break;
                case "Korean":
                    gameManagement.AssignObjective("잠자기");
                    break;
                case "Japanese":
                    gameManagement.AssignObjective("寝る");
                    break;
                case "German":
                    gameManagement.AssignObjective("Leg dich schlafen");
                    break;
                case "Italian":
                    gameManagement.AssignObjective("Vai a dormire");
                    break;
                case "Polish":
                    gameManagement.AssignObjective("Idź spać");
                    break;
            }
        }
        else if (GetComponent<TextMeshProUGUI>().text == "FINISH YOUR SHIFT")
        {
            // This is the last key checked, and because the chain is else-if, at most one
            // objective is sent per call.
            switch (progressManager.instance.language)
            {
                case "English":
                    gameManagement.AssignObjective("FINISH YOUR SHIFT");
                    break;
                case "Spanish":
                    gameManagement.AssignObjective("Acaba tu turno");
                    break;
                case "Portuguese":
                    gameManagement.AssignObjective("Termine seu turno");
                    break;
                case "Russian":
                    gameManagement.AssignObjective("Закончите смену");
                    break;
                case "French":
                    gameManagement.AssignObjective("Finir la période de travail");
                    break;
                case "Turkish":
                    gameManagement.AssignObjective("Vardiyanı bitir");
                    break;
                case "Simplified Chinese":
                    gameManagement.AssignObjective("完成轮班");
                    break;
                case "Traditional Chinese":
                    gameManagement.AssignObjective("完成輪班");
                    break;
                case "Korean":
                    gameManagement.AssignObjective("근무 끝내기");
                    break;
                case "Japanese":
                    gameManagement.AssignObjective("シフトを終了");
                    break;
                case "German":
                    gameManagement.AssignObjective("Beende deine Schicht");
                    break;
                case "Italian":
                    gameManagement.AssignObjective("Finisci il tuo turno");
                    break;
                case "Polish":
                    gameManagement.AssignObjective("Zakończ zmianę");
                    break;
            }
        }


    }
}
