/*
 * Sets the HUD objective once, the first time an object named Main Character enters this trigger.
 * With goHomeCheck set, it acts only while the current objective text is GO HOME, and it picks the
 * inspector string that matches progressManager's language. With goToWorkCheck set, it acts only
 * while hasWorked is 0 and uses translations written into the code. Otherwise it shows the
 * objective field without any check. goHomeCheck is tested first, so it wins when both flags are
 * set, and a language matching no case leaves the objective unchanged.
 */
using UnityEngine;

public class objectiveTrigger : MonoBehaviour
{
    /// <summary>
    /// Latches on the first qualifying entry, so later entries do nothing even if the go-home or
    /// go-to-work condition failed that first time.
    /// </summary>
    bool hashap;

    /// <summary>
    /// Used for English in the go-home branch, and untranslated for every language in the plain
    /// branch.
    /// </summary>
    public string objective;
    /// <summary>
    /// Per-language objective strings, read only by the go-home branch through the language switch.
    /// </summary>
    public string spanObj;
    public string portObj;
    public string rusObj;
    public string freObj;
    public string turkObj;
    public string simpChinObj;
    public string tradChinObj;
    public string korObj;
    public string japObj;
    public string gerObj;
    public string itaObj;
    public string polObj;

    public bool goHomeCheck;
    public bool goToWorkCheck;

    void Start()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        // Matches by object name, not by tag, so only an object named exactly Main Character
        // counts.
        if(other.transform.name == "Main Character" && hashap == false)
        {
            hashap = true;
            if (goHomeCheck == true)
            {
                // Compares against the English literal, so this branch acts only when
                // objectivetext holds exactly GO HOME.
                if (progressManager.instance.objectivetext == "GO HOME")
                {
                    // Language names must match these strings exactly, including case.
                    switch (progressManager.instance.language)
                    {
                        case "English":
                            playerHudScript.instance.SetObjective(objective);
                            break;
                        case "Spanish":
                            playerHudScript.instance.SetObjective(spanObj);
                            break;
                        case "Portuguese":
                            playerHudScript.instance.SetObjective(portObj);
                            break;
                        case "Russian":
                            playerHudScript.instance.SetObjective(rusObj);
                            break;
                        case "French":
                            playerHudScript.instance.SetObjective(freObj);
                            break;
                        case "Turkish":
                            playerHudScript.instance.SetObjective(turkObj);
                            break;
                        case "Simplified Chinese":
                            playerHudScript.instance.SetObjective(simpChinObj);
                            break;
                        case "Traditional Chinese":
                            playerHudScript.instance.SetObjective(tradChinObj);
                            break;
                        case "Korean":
                            playerHudScript.instance.SetObjective(korObj);
                            break;
                        case "Japanese":
                            playerHudScript.instance.SetObjective(japObj);
                            break;
                        case "German":
                            playerHudScript.instance.SetObjective(gerObj);
                            break;
                        case "Italian":
                            playerHudScript.instance.SetObjective(itaObj);
                            break;
                        case "Polish":
                            playerHudScript.instance.SetObjective(polObj);
                            break;
                    }
                }

            }else if(goToWorkCheck == true)
            {
                // Acts only when hasWorked is 0; any other value, such as 1, sets nothing.
                if(progressManager.instance.hasWorked == 0)
                {
                    // Unlike the go-home branch, the text here is fixed in code rather than set
                    // per instance.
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
            }
            else
            {
                // Reached when neither flag is set; shows the English field without checking
                // language or progress.
                playerHudScript.instance.SetObjective(objective);
            }
        }
    }
}
