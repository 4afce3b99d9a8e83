/*
 * Makes a bed that ends the day once the player has worked. Start caches the work flag from the
 * progress manager and sets the objective: a sleep objective after work, and a localized
 * go-to-work objective before it. Interact either starts the Sleep coroutine or shows a localized
 * not-tired popup. Sleep clears the day's notes and sold-item count, advances the season time and
 * marks the player as not having worked. It covers the screen with a loading overlay and pauses
 * the player. After five seconds it fades audio, restores energy, resets the objective, reloads
 * the current scene and saves progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameManagement;
using UnityEngine.SceneManagement;

public class playerBedScript : MonoBehaviour, ICrosshair, IInteractive
{
    public void Interact()
    {
        // The choice uses the hasWorked value cached in Start, not a fresh read of the progress
        // manager.
        if (hasWorked == 1)
        {
            StartCoroutine(Sleep());
        } else
        {
            // A language outside the listed cases shows no popup at all.
            switch (progressManager.instance.language)
            {
                case "English":
                    UtilityScript.ContextPopup("Sleeping", "You're not tired!");
                    break;
                case "Spanish":
                    UtilityScript.ContextPopup("Descanso", "¡No tienes sueño!");
                    break;
                case "Portuguese":
                    UtilityScript.ContextPopup("Dormindo", "Você não está cansado!");
                    break;
                case "Russian":
                    UtilityScript.ContextPopup("Сон", "Вы не устали!");
                    break;
                case "French":
                    UtilityScript.ContextPopup("Dormir", "Tu ne ressens pas la moindre fatigue\u00A0!");
                    break;
                case "Turkish":
                    UtilityScript.ContextPopup("Uyumak", "Yorgun değilsin!");
                    break;
                case "Simplified Chinese":
                    UtilityScript.ContextPopup("睡觉", "你还不累！");
                    break;
                case "Traditional Chinese":
                    UtilityScript.ContextPopup("睡覺", "你還不累！");
                    break;
                case "Korean":
                    UtilityScript.ContextPopup("잠자기", "피곤하지 않습니다!");
                    break;
                case "Japanese":
                    UtilityScript.ContextPopup("睡眠", "まだ疲れていません！");
                    break;
                case "Italian":
                    UtilityScript.ContextPopup("Dormire", "Non è stanchezza quella che senti!");
                    break;
                case "German":
                    UtilityScript.ContextPopup("Schlafen", "Du bist nicht müde!");
                    break;
                case "Polish":
                    UtilityScript.ContextPopup("Sen", "Jeszcze nie czujesz zmęczenia!");
                    break;
                default:
                    break;
            }
        }
    }

    private void Start()
    {
        hasWorked = progressManager.instance.hasWorked;
        // A value of 1 goes through AssignObjective with a fixed English string, and 0 is
        // localized below. Any other value sets no objective.
        if (hasWorked == 1)
        {
            UtilityScript.AssignObjective("GO TO SLEEP");
        }
        if (hasWorked == 0)
        {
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
                default:
                    break;
            }
        }
    }

    private void Update()
    {
        
    }

    IEnumerator Sleep()
    {
        // Notes are cleared in both the saved prefs and the in-memory manager, so the next day
        // starts empty whichever copy is read.
        FileBasedPrefs.SetString("notes", "");
        progressManager.instance.notes = "";
        FileBasedPrefs.SetInt("totalsolditems", 0);
        // Integer Random.Range excludes its upper bound, so this picks index 0, 1 or 2 and needs
        // yawnSounds to hold at least three clips.
        playerFunctionHelper.instance.PlayHudSound(playerHudScript.instance.yawnSounds[Random.Range(0,3)]);
        // Recorded before the reload below, which loads this same scene, so lastScene names the
        // scene being reloaded.
        progressManager.instance.lastScene = SceneManager.GetActiveScene().name;
        seasonManager.instance.ProgressTime();
        // This writes only the manager. This component's own hasWorked field still holds 1.
        progressManager.instance.hasWorked = 0;
        // The overlay, fade, pause and loading calls all run in the same frame, before the
        // five-second wait.
        Instantiate(Resources.Load<GameObject>("UI/Loading Screen"));
        UtilityScript.FadeScene();
        UtilityScript.PausePlayer();
        UtilityScript.StartLoading();
        yield return new WaitForSeconds(5f);
        // Started without being awaited, so the audio fade runs alongside the rest of this
        // coroutine.
        StartCoroutine(VolFade());
        // AddEnergy is called three times.
        for (int i = 0; i < 3; i++)
        {
            playerHudScript.instance.AddEnergy();
        }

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
            default:
                break;
        }
        if (progressManager.instance.woke == 1)
        {
            progressManager.instance.woke = 0;
        }
        // The async load finishes on later frames, so SaveData on the next line runs before the
        // scene is replaced.
        SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
        progressManager.instance.SaveData();
    }

    IEnumerator VolFade()
    {
        // Each pass waits about 0.01 seconds but subtracts the frame's deltaTime. At 60 fps that
        // lowers volume by about 0.017 per frame, taking it from full to zero in roughly one
        // second.
        while(AudioListener.volume > 0)
        {
            yield return new WaitForSeconds(.01f);
            AudioListener.volume -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Copy of progressManager.hasWorked taken in Start. A value of 1 lets Interact start Sleep.
    /// </summary>
    int hasWorked;
    int progresstime;
}
