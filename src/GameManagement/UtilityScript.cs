/*
 * Static helpers that let other scripts drive shared UI and player state without holding
 * references. Each call looks up its target when it runs, either through a singleton instance
 * (playerFunctionHelper, progressManager, screenspaceSubtitleSystem) or with GameObject.Find on a
 * fixed scene object name, so those objects must exist and be active in the loaded scene under
 * exactly those names. Some helpers branch on progressManager state, such as the inVehicle flag or
 * the selected language. Nothing is cached between calls.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Michsky.UI.ModernUIPack;



namespace GameManagement{
    public static class UtilityScript
    {
        //------UTILITY FUNCTIONS-------//
        public static void PausePlayer(){
            // Delegates to the playerFunctionHelper singleton; ResumePlayer is the matching call
            // that undoes it.
            playerFunctionHelper.instance.PausePlayer();
        }

        public static void ResumePlayer(){
            playerFunctionHelper.instance.ResumePlayer();
        }

        public static void FadeScene(){
            // Only when inVehicle is 0 is the Camera object's newPlayerInteraction disabled; both
            // branches block pausing and spawn the same fade canvas.
            if(progressManager.instance.inVehicle == 0){
                GameObject.Find("Camera").GetComponent<newPlayerInteraction>().enabled = false;
                GameObject.Find("PlayerCanvas").GetComponent<pauseControllerScript>().canPause = false;
                // The prefab is loaded by Resources path on every call; if the path is missing,
                // Resources.Load returns null and Instantiate throws.
                MonoBehaviour.Instantiate(Resources.Load<GameObject>("UI/Fade Out Canvas"), new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
            } else {
                GameObject.Find("PlayerCanvas").GetComponent<pauseControllerScript>().canPause = false;
                MonoBehaviour.Instantiate(Resources.Load<GameObject>("UI/Fade Out Canvas"), new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
            }
        }

        public static void StartLoading(){
            // Uses the same inVehicle check as FadeScene, but here the loading screen prefab is
            // instantiated only in the non-zero branch.
            if(progressManager.instance.inVehicle == 0){
                GameObject.Find("Camera").GetComponent<newPlayerInteraction>().enabled = false;
                GameObject.Find("PlayerCanvas").GetComponent<pauseControllerScript>().canPause = false;
            } else {
                GameObject.Find("PlayerCanvas").GetComponent<pauseControllerScript>().canPause = false;
                MonoBehaviour.Instantiate(Resources.Load<GameObject>("UI/Loading Screen"), new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
            }
        }

        //---USED TO START SUBTITLES WHILE THE 3D ENGINE RUNS---//
        public static void StartSubtitle(int s){
            // The language string must match a case label exactly, or nothing is shown. The same
            // index s is used for every language's card collection, so all of them need the same
            // card order and at least s+1 entries, or the lookup throws.
            switch(progressManager.instance.language){
                case "English":
                    screenspaceSubtitleSystem.instance.StartSubtitle(screenspaceSubtitleSystem.instance.subtitleCards_English[s]);
                break;
                case "Spanish":
                    screenspaceSubtitleSystem.instance.StartSubtitle(screenspaceSubtitleSystem.instance.subtitleCards_Spanish[s]);
                    break;
                case "Portuguese":
                    screenspaceSubtitleSystem.instance.StartSubtitle(screenspaceSubtitleSystem.instance.subtitleCards_Portuguese[s]);
                    break;
                case "Russian":
                    screenspaceSubtitleSystem.instance.StartSubtitle(screenspaceSubtitleSystem.instance.subtitleCards_Russian[s]);
                    break;
                case "French":
                    screenspaceSubtitleSystem.instance.StartSubtitle(screenspaceSubtitleSystem.instance.subtitleCards_French[s]);
                    break;
                case "Turkish":
                    screenspaceSubtitleSystem.instance.StartSubtitle(screenspaceSubtitleSystem.instance.subtitleCards_Turkish[s]);
                    break;
                case "Simplified Chinese":
                    screenspaceSubtitleSystem.instance.StartSubtitle(screenspaceSubtitleSystem.instance.subtitleCards_Simplified_Chinese[s]);
                    break;
                case "Traditional Chinese":
                    screenspaceSubtitleSystem.instance.StartSubtitle(screenspaceSubtitleSystem.instance.subtitleCards_Traditional_Chinese[s]);
                    break;
                case "Korean":
                    screenspaceSubtitleSystem.instance.StartSubtitle(screenspaceSubtitleSystem.instance.subtitleCards_Korean[s]);
                    break;
                case "Japanese":
                    screenspaceSubtitleSystem.instance.StartSubtitle(screenspaceSubtitleSystem.instance.subtitleCards_Japanese[s]);
                    break;
                case "Italian":
                    screenspaceSubtitleSystem.instance.StartSubtitle(screenspaceSubtitleSystem.instance.subtitleCards_Italian[s]);
                    break;
                case "German":
                    screenspaceSubtitleSystem.instance.StartSubtitle(screenspaceSubtitleSystem.instance.subtitleCards_German[s]);
                    break;
                case "Polish":
                    screenspaceSubtitleSystem.instance.StartSubtitle(screenspaceSubtitleSystem.instance.subtitleCards_Polish[s]);
                    break;
            }
        }

        public static void ContextHint(string text){
            // Shown through the same popup as ContextPopup, with no title and not kept in the notes.
            NotificationManager popup = GameObject.Find("Popup Notification").GetComponent<NotificationManager>();
            // The title is cleared because the popup object is shared, and a title set by an
            // earlier ContextPopup would otherwise still show.
            popup.title = "";
            popup.description = text;
            // UpdateUI runs before OpenNotification so the new title and text are on the popup
            // when it opens.
            popup.UpdateUI();
            popup.OpenNotification();
        }

        //---USED TO ADD NOTE/RECEIPT DATA TO THE NOTE PAD---//
        public static void ContextPopup(string title, string body){
            NotificationManager popup = GameObject.Find("Popup Notification").GetComponent<NotificationManager>();
            popup.title = title;
            popup.description = body;
            popup.UpdateUI();
            popup.OpenNotification();
            // Unlike ContextHint, this also plays a sound, so the popup object needs its own
            // AudioSource component.
            popup.GetComponent<AudioSource>().Play();
            // The duplicate check is a substring search over the whole notes string, so a body
            // already found inside a longer earlier note is also skipped. A new body "Keys" is
            // appended as "• Keys" plus a newline.
            if(!progressManager.instance.notes.Contains(body))
                progressManager.instance.notes += "• " + body + "\n";
        }

        public static void AssignObjective(string text){
            // Replaces the objective text outright; the previous objective is not kept.
            GameObject.Find("Objective Text").GetComponent<TextMeshProUGUI>().text = text;
        }

        public static void AddPage(Material mat)
        {
            // pageCount is incremented alongside the list rather than read from it, so the two
            // stay in step only if pages are added this way.
            employeeManualScript ems = GameObject.Find("Employee Manual").GetComponent<employeeManualScript>();
            ems.pages.Add(mat);
            ems.pageCount += 1;
        }

        public static void GameOver()
        {
            // Only spawns the game-over canvas at the origin; unlike FadeScene, it does not block
            // pausing or disable interaction.
            MonoBehaviour.Instantiate(Resources.Load<GameObject>("UI/Game Over Canvas"), Vector3.zero, Quaternion.identity);
        }
    }
}
