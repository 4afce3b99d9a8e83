/*
 * The button that shuts the cage on Charlie. It does nothing until oob3Manager reports the pipes
 * finished and the power on. If Charlie is contained, the first press closes the cage, saves
 * defeatcharlie to the prefs and progressManager, tries to set a Steam achievement, and starts the
 * incineration sequence. If he is not, it shows a localized warning and plays the not_contained
 * voice clip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cageButtonScript : MonoBehaviour, ICrosshair, IInteractive
{
    [SerializeField] Animator cageAnim;
    bool hashap;
    [SerializeField] ParticleSystem[] fire;
    [SerializeField] AudioSource gateClose;
    [SerializeField] AudioSource incinerator;
    [SerializeField] AudioSource charlieBell;
   public void Interact()
   {
        // Both conditions must hold; if either is false, the press is ignored with no feedback.
        if (oob3Manager.instance.pipesFinished && oob3Manager.instance.powerOn)
        {
            if (oob3Manager.instance.charlieContained)
            {
                // hashap makes the kill run once, even if the button is pressed again while
                // Charlie stays contained.
                if (!hashap)
                {
                    hashap = true;
                    cageAnim.SetTrigger("Close");
                    StartCoroutine(Incinerate());
                    // The defeat is saved before the sequence finishes, so it is already recorded
                    // if the scene is left during the incineration.
                    FileBasedPrefs.SetInt("defeatcharlie", 1);
                    progressManager.instance.defeatCharlie = 1;
                    // Any exception from the Steam calls, such as the API being unavailable, is
                    // caught and logged, so the rest of the press still completes.
                    try { Steamworks.SteamUserStats.SetAchievement("ACH_DefeatCharlie"); Steamworks.SteamUserStats.StoreStats(); } catch { Debug.Log("Could not find Steam API, skipping..."); }
                }
            }
            else
            {
                // The warning text follows the chosen language; an unlisted language shows no
                // popup, but the voice clip below still plays.
                switch (progressManager.instance.language)
                {
                    case "English":
                        GameManagement.UtilityScript.ContextPopup("Charlie", "You should wait until he's inside the cage first!");
                        break;
                    case "Spanish":
                        GameManagement.UtilityScript.ContextPopup("Ente Charlie", "Deberías esperar a que esté dentro de la jaula.");
                        break;
                    case "Portuguese":
                        GameManagement.UtilityScript.ContextPopup("Entidade Charlie", "Você deve esperar até ele estar na jaula");
                        break;
                    case "Russian":
                        GameManagement.UtilityScript.ContextPopup("Объект Чарли", "Подождите, пока он не окажется в клетке.");
                        break;
                    case "French":
                        GameManagement.UtilityScript.ContextPopup("Modèle Charlie", "Tu devrais attendre qu'il soit dans la cage");
                        break;
                    case "Turkish":
                        GameManagement.UtilityScript.ContextPopup("Nitelikli Eleman Charlie", "İlk önce o, kafesin içinde olana kadar beklemelisin");
                        break;
                    case "Simplified Chinese":
                        GameManagement.UtilityScript.ContextPopup("装置查理", "先等他进牢笼");
                        break;
                    case "Traditional Chinese":
                        GameManagement.UtilityScript.ContextPopup("查理裝置", "你應該先等到它進籠");
                        break;
                    case "Korean":
                        GameManagement.UtilityScript.ContextPopup("자산 Charlie", "우선 찰리가 우리에 들어갈 때까지 기다려야 합니다.");
                        break;
                    case "Japanese":
                        GameManagement.UtilityScript.ContextPopup("アセットチャーリー", "彼がカゴに入るまで待ってください");
                        break;
                    case "Italian":
                        GameManagement.UtilityScript.ContextPopup("Risorsa Charlie", "Dovresti aspettare che sia dentro la gabbia");
                        break;
                    case "German":
                        GameManagement.UtilityScript.ContextPopup("Asset Charlie", "Du solltest besser warten, bis er in seinem Käfig ist.");
                        break;
                    case "Polish":
                        GameManagement.UtilityScript.ContextPopup("Zasób Charlie", "Najpierw poczekaj, aż znajdzie się w klatce.");
                        break;
                    default:
                        break;
                }
                oob3Manager.instance.SayClip(oob3Manager.Clips.not_contained);
            }
        }
   }
    IEnumerator Incinerate()
    {
        incinerator.Play();
        gateClose.Play();
        // The kill comes 2 s after the close and incinerator sounds start; the fire then burns for
        // 10 s before the bell and the contained line, about 12 s in all.
        yield return new WaitForSeconds(2);
        evilCharlieAI.instance.Kill();
        foreach (ParticleSystem p in fire)
        {
            p.Play();
        }
        yield return new WaitForSeconds(10);
        foreach (ParticleSystem p in fire)
        {
            p.Stop();
        }
        charlieBell.Play();
        oob3Manager.instance.SayClip(oob3Manager.Clips.contained);
    }
}
