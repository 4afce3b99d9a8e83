/*
 * Ends the day when the player sleeps, but only if the saved HasWorked flag shows a finished
 * shift. Start caches HasWorked and CurrentDay from saved data. Interact then either shows a
 * localized refusal or saves the bed entrance, clears HasWorked, fades out and starts SceneChange,
 * which loads the next scene after a delay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class bedScript : MonoBehaviour, ICrosshair, IInteractive
{
    /// <summary>
    /// Cached once in Start; Interact clears the saved key but not this field.
    /// </summary>
    private int hasWorked;

    private int currentDay;

    public bool canProgress;

    public void Interact()
    {
        // Day 2 loads the nightmare scene and days 1, 3 and 4 load the normal one; on any other
        // day the player is still paused and faded, but no scene is loaded.
        if (hasWorked == 1)
        {
            // Stored in saved data, so the value persists into the scene that is loaded next.
            FileBasedPrefs.SetString("Entrance", "bed");
            GameManagement.UtilityScript.PausePlayer();
            GameManagement.UtilityScript.FadeScene();
            // Clearing the saved flag means a bed that reads it in a later Start refuses sleep
            // until it is set to 1 again.
            FileBasedPrefs.SetInt("HasWorked", 0);
            if (currentDay == 2)
            {
                StartCoroutine(SceneChange(true));
            }
            if (currentDay == 1)
            {
                StartCoroutine(SceneChange(false));
            }
            if (currentDay == 3)
            {
                StartCoroutine(SceneChange(false));
            }
            if (currentDay == 4)
            {
                StartCoroutine(SceneChange(false));
            }
        }
        else
        {
            // A language not in this list shows no message.
            switch (progressManager.instance.language)
            {
                case "English":
                    GameManagement.UtilityScript.ContextPopup("Sleeping", "You're not tired, go to work instead!");
                    break;
                case "Spanish":
                    GameManagement.UtilityScript.ContextPopup("Descanso", "No tienes sueño; ¡ve a trabajar!");
                    break;
                case "Portuguese":
                    GameManagement.UtilityScript.ContextPopup("Dormindo", "Você não está cansado, vá trabalhar!");
                    break;
                case "Russian":
                    GameManagement.UtilityScript.ContextPopup("Сон", "Не хотите спать? Идите на работу!");
                    break;
                case "French":
                    GameManagement.UtilityScript.ContextPopup("Dormir", "Si tu n'as pas sommeil, va travailler\u00A0!");
                    break;
                case "Turkish":
                    GameManagement.UtilityScript.ContextPopup("Uyuyorsun", "Yorgun değilsin, bunun yerine gidip çalış!");
                    break;
                case "Simplified Chinese":
                    GameManagement.UtilityScript.ContextPopup("睡觉", "你还不累，快去工作吧！");
                    break;
                case "Traditional Chinese":
                    GameManagement.UtilityScript.ContextPopup("睡眠", "你還不累，去上班！");
                    break;
                case "Korean":
                    GameManagement.UtilityScript.ContextPopup("잠자기", "피곤하지 않습니다. 가서 일이나 하세요!");
                    break;
                case "Japanese":
                    GameManagement.UtilityScript.ContextPopup("睡眠", "充分な睡眠をとりました、仕事に向かいましょう");
                    break;
                case "Italian":
                    GameManagement.UtilityScript.ContextPopup("Dormire", "Hai ancora energia, vai a lavorare!");
                    break;
                case "German":
                    GameManagement.UtilityScript.ContextPopup("Schlafen", "Du bist nicht müde, geh gefälligst zur Arbeit!");
                    break;
                case "Polish":
                    GameManagement.UtilityScript.ContextPopup("Sen", "Jeszcze nie czujesz zmęczenia, wracaj do pracy!");
                    break;
            }
        }
    }

    private void Start()
    {
        hasWorked = FileBasedPrefs.GetInt("HasWorked", 0);
        currentDay = FileBasedPrefs.GetInt("CurrentDay", 0);
    }

    private IEnumerator SceneChange(bool nightmare)
    {
        // Waits 5 seconds after the fade starts, then loads build index 1, or 4 for the nightmare.
        yield return new WaitForSeconds(5f);
        if (!nightmare)
        {
            SceneManager.LoadScene(1);
        }
        else
        {
            SceneManager.LoadScene(4);
        }
        yield break;
    }
}
