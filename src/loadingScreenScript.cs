/*
 * Shows one random loading-screen hint in the player's language. Start runs once: it reads the
 * language name from progressManager.instance, forces a garbage collection, finds the "Hint Text"
 * label, and writes into it a string chosen at random from the list for that language. The
 * thirteen lists are filled in the Inspector, one per language, and nothing else in this class
 * reads or changes them after the scene loads.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class loadingScreenScript : MonoBehaviour
{
    /// <summary>
    /// Found by name in Start, not assigned in the Inspector, so the scene must contain an object
    /// named exactly "Hint Text" with a TextMeshProUGUI component.
    /// </summary>
    private TextMeshProUGUI text;

    [SerializeField]
    public List<string> enghints;
    [SerializeField]
    public List<string> rushints;
    [SerializeField]
    public List<string> frahints;
    [SerializeField]
    public List<string> porhints;
    [SerializeField]
    public List<string> spanhints;
    [SerializeField]
    public List<string> turkhints;
    [SerializeField]
    public List<string> simpchinhints;
    [SerializeField]
    public List<string> tradchinhints;
    [SerializeField]
    public List<string> korhints;
    [SerializeField]
    public List<string> japhints;
    [SerializeField]
    public List<string> italhints;
    [SerializeField]
    public List<string> germhints;
    [SerializeField]
    public List<string> polhints;

    /// <summary>
    /// Held as the exact display name (for example "Simplified Chinese"), because the switch
    /// statements below compare whole strings, case included.
    /// </summary>
    private string lang;

    // Start is called before the first frame update
    void Start()
    {
        // Read before anything else so both switch statements can use it; if
        // progressManager.instance is not yet set when this Start runs, the access throws here.
        lang = progressManager.instance.language;
        // Forces a full collection while the loading screen is up, so the pause falls during
        // loading.
        System.GC.Collect();
        // If no active object has this name, Find returns null and GetComponent throws, so no hint
        // is shown.
        text = GameObject.Find("Hint Text").GetComponent<TextMeshProUGUI>();
        // The integer overload excludes the upper bound, so roll is 0, 1 or 2: values 0 and 1 take
        // the first branch and 2 takes the else branch.
        int roll = UnityEngine.Random.Range(0, 3);
        if (roll == 0 || roll == 1)
        {
            // A language string that matches no case leaves the label's existing text unchanged.
            switch (lang)
            {
                case "English":
                    // The integer Random.Range gives an index from 0 to Count - 1; an empty list
                    // gives Range(0, 0) = 0, and indexing it throws, so every language that can be
                    // selected needs at least one hint.
                    text.text = enghints[UnityEngine.Random.Range(0, enghints.Count)];
                    break;
                case "Russian":
                    text.text = rushints[UnityEngine.Random.Range(0, rushints.Count)];
                    break;
                case "French":
                    text.text = frahints[UnityEngine.Random.Range(0, frahints.Count)];
                    break;
                case "Portuguese":
                    text.text = porhints[UnityEngine.Random.Range(0, porhints.Count)];
                    break;
                case "Spanish":
                    text.text = spanhints[UnityEngine.Random.Range(0, spanhints.Count)];
                    break;
                case "Turkish":
                    text.text = turkhints[UnityEngine.Random.Range(0, turkhints.Count)];
                    break;
                case "Simplified Chinese":
                    text.text = simpchinhints[UnityEngine.Random.Range(0, simpchinhints.Count)];
                    break;
                case "Traditional Chinese":
                    text.text = tradchinhints[UnityEngine.Random.Range(0, tradchinhints.Count)];
                    break;
                case "Korean":
                    text.text = korhints[UnityEngine.Random.Range(0, korhints.Count)];
                    break;
                case "Japanese":
                    text.text = japhints[UnityEngine.Random.Range(0, japhints.Count)];
                    break;
                case "Italian":
                    text.text = italhints[UnityEngine.Random.Range(0, italhints.Count)];
                    break;
                case "German":
                    text.text = germhints[UnityEngine.Random.Range(0, germhints.Count)];
                    break;
                case "Polish":
                    text.text = polhints[UnityEngine.Random.Range(0, polhints.Count)];
                    break;
            }
        }
        else
        {
            // Uses the same per-language lookup as the first branch, so for a given language both
            // rolls choose from the same list.
            switch (lang)
            {
                case "English":
                    text.text = enghints[UnityEngine.Random.Range(0, enghints.Count)];
                    break;
                case "Russian":
                    text.text = rushints[UnityEngine.Random.Range(0, rushints.Count)];
                    break;
                case "French":
                    text.text = frahints[UnityEngine.Random.Range(0, frahints.Count)];
                    break;
                case "Portuguese":
                    text.text = porhints[UnityEngine.Random.Range(0, porhints.Count)];
                    break;
                case "Spanish":
                    text.text = spanhints[UnityEngine.Random.Range(0, spanhints.Count)];
                    break;
                case "Turkish":
                    text.text = turkhints[UnityEngine.Random.Range(0, turkhints.Count)];
                    break;
                case "Simplified Chinese":
                    text.text = simpchinhints[UnityEngine.Random.Range(0, simpchinhints.Count)];
                    break;
                case "Traditional Chinese":
                    text.text = tradchinhints[UnityEngine.Random.Range(0, tradchinhints.Count)];
                    break;
                case "Korean":
                    text.text = korhints[UnityEngine.Random.Range(0, korhints.Count)];
                    break;
                case "Japanese":
                    text.text = japhints[UnityEngine.Random.Range(0, japhints.Count)];
                    break;
                case "Italian":
                    text.text = italhints[UnityEngine.Random.Range(0, italhints.Count)];
                    break;
                case "German":
                    text.text = germhints[UnityEngine.Random.Range(0, germhints.Count)];
                    break;
                case "Polish":
                    text.text = polhints[UnityEngine.Random.Range(0, polhints.Count)];
                    break;
            }
        }
    }
}
