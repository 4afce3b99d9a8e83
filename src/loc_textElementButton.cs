/*
 * Puts the inspector string for the current language into the buttonText field of a Modern UI Pack
 * ButtonManager on the same GameObject. Awake, OnEnable, Start and the public StartTextCheck each
 * fetch the ButtonManager again and call Delay. Delay starts a coroutine that writes after the end
 * of the frame, so one activation queues three writes of the same value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Michsky.UI.ModernUIPack;

/// <summary>
/// This attribute only requires a TextMeshProUGUI; the ButtonManager that CoDelay writes to must be
/// added to the GameObject separately.
/// </summary>
[RequireComponent(typeof(TextMeshProUGUI))]
public class loc_textElementButton : MonoBehaviour
{
    private TextMeshProUGUI t;
    private ButtonManager buttonText;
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
    private void Awake()
    {
        buttonText = GetComponent<ButtonManager>();
        Delay();
    }
    private void Start()
    {
        buttonText = GetComponent<ButtonManager>();
       Delay();
    }
    private void OnEnable()
    {
        buttonText = GetComponent<ButtonManager>();
        Delay();
    }
    public void StartTextCheck()
    {
        buttonText = GetComponent<ButtonManager>();
        Delay();
    }
    /// <summary>
    /// Unity will not start a coroutine on an inactive GameObject, so StartTextCheck has to be
    /// called while the object is active.
    /// </summary>
    public void Delay()
    {
        StartCoroutine(CoDelay());
    }
    IEnumerator CoDelay()
    {
        yield return new WaitForEndOfFrame();
        // There is no try/catch here, so a null progressManager.instance or ButtonManager ends the
        // coroutine with an exception. An unlisted language leaves buttonText unchanged.
        switch (progressManager.instance.language)
        {
            case "English":
                buttonText.buttonText = english;
                break;
            case "Spanish":
                buttonText.buttonText = spanish;
                break;
            case "Portuguese":
                buttonText.buttonText = portuguese;
                break;
            case "Russian":
                buttonText.buttonText = russian;
                break;
            case "French":
                buttonText.buttonText = french;
                break;
            case "Turkish":
                buttonText.buttonText = turkish;
                break;
            case "Simplified Chinese":
                buttonText.buttonText = simpChinese;
                break;
            case "Traditional Chinese":
                buttonText.buttonText = tradChinese;
                break;
            case "Korean":
                buttonText.buttonText = korean;
                break;
            case "Japanese":
                buttonText.buttonText = japanese;
                break;
            case "German":
                buttonText.buttonText = german;
                break;
            case "Italian":
                buttonText.buttonText = italian;
                break;
            case "Polish":
                buttonText.buttonText = polish;
                break;

        }
    }
}
