/*
 * Keeps one Inspector text per language and writes the one matching
 * progressManager.instance.language into the TextMeshProUGUI on the same GameObject. Start and
 * OnEnable both cache that component and start Delay, which waits for the end of the frame and
 * then picks the text. ForceRefresh makes the same pick at once, and Update calls it when P is
 * pressed, for debugging. If the saved language matches none of the thirteen cases, the text is
 * left as it was. Delay swallows any exception from its switch, but ForceRefresh does not.
 */
using System.Collections;
using UnityEngine;
using TMPro;


public class loc_textElementLarge : MonoBehaviour
{
    //Called every frame
    void Update()
    {
        //FOR DEBUGGING

        //If the user presses p
        if (Input.GetKeyDown(KeyCode.P))
        {
            // Reapplies the language at once, with no end-of-frame wait. t is already cached here,
            // because Start and OnEnable run before the first Update.
            ForceRefresh();
        }
        //FOR DEBUGGING

    }


    /// <summary>
    /// There is one Inspector text area per language, and each is copied as it is into the text
    /// component when its language is selected, so an empty field shows blank text.
    /// </summary>
    [SerializeField()]
    [Header("String Information")]
    [TextAreaAttribute()]
    public string english;

    [TextAreaAttribute()]
    [SerializeField()]
    public string spanish;

    [TextAreaAttribute()]
    [SerializeField()]
    public string portuguese;

    [TextAreaAttribute()]
    [SerializeField()]
    public string russian;

    [TextAreaAttribute()]
    [SerializeField()]
    public string french;

    [TextAreaAttribute()]
    [SerializeField()]
    public string turkish;

    [TextAreaAttribute()]
    [SerializeField()]
    public string simpChinese;

    [TextAreaAttribute()]
    [SerializeField()]
    public string tradChinese;

    [TextAreaAttribute()]
    [SerializeField()]
    public string korean;

    [TextAreaAttribute()]
    [SerializeField()]
    public string japanese;

    [TextAreaAttribute()]
    [SerializeField()]
    public string italian;

    [TextAreaAttribute()]
    [SerializeField()]
    public string german;

    [TextAreaAttribute()]
    [SerializeField()]
    public string polish;


    /// <summary>
    /// OnEnable runs before Start, so t is set before either pending Delay coroutine resumes.
    /// </summary>
    TextMeshProUGUI t;
    //On scene load
    void Start()
    {
        t = GetComponent<TextMeshProUGUI>();


        // On first activation OnEnable has already started a Delay, so two coroutines run; both
        // write the same text.
        StartCoroutine(Delay());
    }
    //When enabled
    void OnEnable()
    {
        t = GetComponent<TextMeshProUGUI>();


        // Runs on every re-enable, so a disabled label picks up a language changed while it was
        // hidden.
        StartCoroutine(Delay());
    }

    //Change the Text element to reflect the saved language
    public void ForceRefresh()
    {

        //Switch the current language to the saved language
        switch (progressManager.instance.language)
        {
            // Case labels must match the language string exactly, including capitals and spaces.
            // For example, "Simplified Chinese" selects simpChinese, while "simplified chinese"
            // matches nothing and keeps the old text.
            case "English":
                t.text = english;
            break;

            case "Spanish":
                t.text = spanish;
            break;

            case "Portuguese":
                t.text = portuguese;
            break;

            case "Russian":
                t.text = russian;
            break;

            case "French":
                t.text = french;
            break;

            case "Turkish":
                t.text = turkish;
            break;

            case "Simplified Chinese":
                t.text = simpChinese;
            break;

            case "Traditional Chinese":
                t.text = tradChinese;
            break;

            case "Korean":
                t.text = korean;
            break;

            case "Japanese":
                t.text = japanese;
            break;

            case "Italian":
                t.text = italian;
            break;

            case "German":
                t.text = german;
            break;

            case "Polish":
                t.text = polish;
            break;

        }

    }


    //This is for when the textmeshpro element gets enabled on scene load.
    IEnumerator Delay()
    {
        // The switch runs only after this frame has rendered, so for that one frame the component
        // shows the text it was authored with.
        yield return new WaitForEndOfFrame(); // wait for end of frame.

        //Switch the current language to the saved language
        try
        {
            // If progressManager.instance is null or t was not found, the exception is caught
            // below and the text stays unchanged.
            switch (progressManager.instance.language)
            {
                case "English":
                    t.text = english;
                    break;

                case "Spanish":
                    t.text = spanish;
                    break;

                case "Portuguese":
                    t.text = portuguese;
                    break;

                case "Russian":
                    t.text = russian;
                    break;

                case "French":
                    t.text = french;
                    break;

                case "Turkish":
                    t.text = turkish;
                    break;

                case "Simplified Chinese":
                    t.text = simpChinese;
                    break;

                case "Traditional Chinese":
                    t.text = tradChinese;
                    break;

                case "Korean":
                    t.text = korean;
                    break;

                case "Japanese":
                    t.text = japanese;
                    break;

                case "Italian":
                    t.text = italian;
                    break;

                case "German":
                    t.text = german;
                    break;

                case "Polish":
                    t.text = polish;
                    break;
            }
        }
        catch { }


        // Nothing follows this yield; it only makes the coroutine finish one frame later.
        yield return null;
    }
}
