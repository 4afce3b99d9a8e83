/*
 * Shows one of thirteen inspector-filled strings in the TextMeshProUGUI on the same GameObject,
 * chosen by the language name in progressManager.instance. Each time the object is enabled, and
 * once at Start, it caches the text component and starts a coroutine that writes the string after
 * the end of the frame. ForceRefresh writes the same choice at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Michsky.UI.ModernUIPack;

[RequireComponent(typeof(TextMeshProUGUI))]
public class loc_textElement : MonoBehaviour
{
    /// <summary>
    /// Cached text component, assigned in OnEnable and Start. ForceRefresh uses it without fetching
    /// it, so calling ForceRefresh before either has run can throw for a listed language.
    /// </summary>
    private TextMeshProUGUI t;
    [Header("String Information")]
    [SerializeField] public string english;
    [SerializeField] public string spanish;
    [SerializeField] public string portuguese;
    [SerializeField] public string russian;
    [SerializeField] public string french;
    [SerializeField] public string turkish;
    [SerializeField] public string simpChinese;
    [SerializeField] public string tradChinese;
    [SerializeField] public string korean;
    [SerializeField] public string japanese;
    [SerializeField] public string italian;
    [SerializeField] public string german;
    [SerializeField] public string polish;

    private void Update()
    {

    }
    private void Start()
    {
        t = GetComponent<TextMeshProUGUI>();
        // On first activation OnEnable runs before Start, so two coroutines start here and both
        // write the same string.
        StartCoroutine(Delay());
    }
    private void OnEnable()
    {
        t = GetComponent<TextMeshProUGUI>();
       StartCoroutine(Delay());
    }
    /// <summary>
    /// Has no delay and no try/catch, so a null progressManager.instance throws to the caller. An
    /// unlisted language leaves the text as it was.
    /// </summary>
    public void ForceRefresh()
    {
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
            case "German":
                t.text = german;
                break;
            case "Italian":
                t.text = italian;
                break;
            case "Polish":
                t.text = polish;
                break;

        }
    }
    IEnumerator Delay()
    {
        // Waiting for the end of the frame lets this frame's Start and Update calls run before the
        // language is read. This matters when the component is enabled in the same frame as the
        // code that sets the language.
        yield return new WaitForEndOfFrame();
        // Any exception in the lookup, such as a null progressManager.instance, is swallowed, and
        // the text keeps its previous value.
        try { 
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
            case "German":
                t.text = german;
                break;
            case "Italian":
                t.text = italian;
                break;
            case "Polish":
                t.text = polish;
                break;

        }
        } catch {
            }
        yield return null;
    }
}
