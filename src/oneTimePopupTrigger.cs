/*
 * Shows a localized popup the first time the player walks into this trigger, then removes the
 * trigger for good. Start reads a saved flag keyed by playerpref and destroys the object if it is
 * already 1. OnTriggerEnter sets that flag, picks the title and body pair for the current language
 * from progressManager, shows it through ContextPopup, optionally sets a second flag, and destroys
 * the object.
 */
using UnityEngine;

public class oneTimePopupTrigger : MonoBehaviour
{
    [SerializeField]
    public string playerpref;
    public string title;
    public string content;
    /// <summary>
    /// Extra save key set to 1 alongside playerpref; left empty, nothing extra is written.
    /// </summary>
    public string optionalPlayerPref;
    public float timer;

    [Header("Localization Data")]
    [SerializeField]
    public string engTitle;
    [SerializeField]
    public string english;
    [SerializeField]
    public string spanTitle;
    [SerializeField]
    public string spanish;
    [SerializeField]
    public string portTitle;
    [SerializeField]
    public string portuguese;
    [SerializeField]
    public string rusTitle;
    [SerializeField]
    public string russian;
    [SerializeField]
    public string freTitle;
    [SerializeField]
    public string french;
    [SerializeField]
    public string turkTitle;
    [SerializeField]
    public string turkish;
    [SerializeField]
    public string simpTitle;
    [SerializeField]
    public string simpChinese;
    [SerializeField]
    public string tradTitle;
    [SerializeField]
    public string tradChinese;
    [SerializeField]
    public string korTitle;
    [SerializeField]
    public string korean;
    [SerializeField]
    public string japTitle;
    [SerializeField]
    public string japanese;
    [SerializeField]
    public string itaTitle;
    [SerializeField]
    public string italian;
    [SerializeField]
    public string germTitle;
    [SerializeField]
    public string german;
    [SerializeField]
    public string polTitle;
    [SerializeField]
    public string polish;

    void Start()
    {
        // A value of 1 means the popup was shown in an earlier session, so the trigger is removed
        // before it can fire again.
        if (FileBasedPrefs.GetInt(playerpref, 0) == 1)
        {
            Destroy(gameObject);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        // Only the object named exactly "Main Character" fires the popup; any other collider is
        // ignored.
        if (other.transform.name == "Main Character")
        {
            // The flag is saved before the popup is shown, so the popup counts as seen even if the
            // language matches no case below.
            FileBasedPrefs.SetInt(playerpref, 1);
            // Language names must match these strings exactly; an unmatched value shows no popup,
            // but the trigger is still consumed.
            switch (progressManager.instance.language)
            {
                //English
                case "English":

                    GameManagement.UtilityScript.ContextPopup(engTitle, english);
                    break;
                //Spanish
                case "Spanish":

                    GameManagement.UtilityScript.ContextPopup(spanTitle, spanish);
                    break;
                //Portuguese
                case "Portuguese":

                    GameManagement.UtilityScript.ContextPopup(portTitle, portuguese);
                    break;
                //Russian
                case "Russian":

                    GameManagement.UtilityScript.ContextPopup(rusTitle, russian);
                    break;
                //French
                case "French":

                    GameManagement.UtilityScript.ContextPopup(freTitle, french);
                    break;
                //Turkish
                case "Turkish":

                    GameManagement.UtilityScript.ContextPopup(turkTitle, turkish);
                    break;
                //Simp. Chinese
                case "Simplified Chinese":

                    GameManagement.UtilityScript.ContextPopup(simpTitle, simpChinese);
                    break;
                //Trad. Chinese
                case "Traditional Chinese":

                    GameManagement.UtilityScript.ContextPopup(tradTitle, tradChinese);
                    break;
                //Korean
                case "Korean":

                    GameManagement.UtilityScript.ContextPopup(korTitle, korean);
                    break;
                //Japanese
                case "Japanese":

                    GameManagement.UtilityScript.ContextPopup(japTitle, japanese);
                    break;
                //German
                case "German":

                    GameManagement.UtilityScript.ContextPopup(germTitle, german);
                    break;
                //Italian
                case "Italian":

                    GameManagement.UtilityScript.ContextPopup(itaTitle, italian);
                    break;
                //Polish
                case "Polish":

                    GameManagement.UtilityScript.ContextPopup(polTitle, polish);
                    break;
            }
            if (!string.IsNullOrEmpty(optionalPlayerPref))
            {
                FileBasedPrefs.SetInt(optionalPlayerPref, 1);
            }
            // Destroying the object makes the popup one-shot within this session too, because the
            // flag is only read in Start.
            Destroy(gameObject);
        }
    }
}
