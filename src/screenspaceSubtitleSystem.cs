/*
 * Shows subtitle cards one line at a time on a single TextMeshPro label, reached through a static
 * instance. StartSubtitle applies the player's saved subtitle setting to the label and runs the
 * Subs coroutine, replacing any card already playing. StopSubtitles cancels the coroutine and
 * clears the text. The per-language card arrays are only held here for other code to read.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class screenspaceSubtitleSystem : MonoBehaviour
{

    [SerializeField]
    public TextMeshProUGUI subtitleText;

    /// <summary>
    /// Assigned in Awake. If more than one of these components exists, the last one to wake is the
    /// one callers reach.
    /// </summary>
    public static screenspaceSubtitleSystem instance;

    /// <summary>
    /// True while a card is playing; StopSubtitles resets it.
    /// </summary>
    public bool isBeingUsed;

    [Header("Subtitles")]

    [SerializeField]
    public subtitleScript[] subtitleCards_English;
    [SerializeField]
    public subtitleScript[] subtitleCards_Spanish;
    [SerializeField]
    public subtitleScript[] subtitleCards_Portuguese;
    [SerializeField]
    public subtitleScript[] subtitleCards_Russian;
    [SerializeField]
    public subtitleScript[] subtitleCards_French;
    [SerializeField]
    public subtitleScript[] subtitleCards_Turkish;
    [SerializeField]
    public subtitleScript[] subtitleCards_Simplified_Chinese;
    [SerializeField]
    public subtitleScript[] subtitleCards_Traditional_Chinese;
    [SerializeField]
    public subtitleScript[] subtitleCards_Korean;
    [SerializeField]
    public subtitleScript[] subtitleCards_Japanese;
    [SerializeField]
    public subtitleScript[] subtitleCards_Italian;
    [SerializeField]
    public subtitleScript[] subtitleCards_German;
    [SerializeField]
    public subtitleScript[] subtitleCards_Polish;

    Coroutine subss;

    void Awake()
    {
        instance = this;
    }

    public void StartSubtitle(subtitleScript sub)
    {

        // The saved "Subtitles" value only shows or hides the label; the coroutine runs either
        // way. If InstantSubtitleToggle later shows the label, it appears partway through a card
        // with the current line.
        if (FileBasedPrefs.GetInt("Subtitles", 0) == 1)
        {
            subtitleText.enabled = true;
        }
        else
        {
            subtitleText.enabled = false;
        }

        // A card still playing is stopped, so only the new card writes to the label.
        if (subss != null) StopCoroutine(subss);
        subss = StartCoroutine(Subs(sub));
    }

    /// <summary>
    /// Changes visibility immediately without touching the running card or the saved setting.
    /// </summary>
    public void InstantSubtitleToggle(bool visible)
    {
        subtitleText.enabled = visible;
    }

    public void StopSubtitles()
    {
        if (subss != null) StopCoroutine(subss);
        subtitleText.text = "";
        isBeingUsed = false;
    }

    IEnumerator Subs(subtitleScript subtitleCard)
    {
        isBeingUsed = true;

        for (int i = 0; i < subtitleCard.lines.Count; i++)
        {
            subtitleText.text = subtitleCard.lines[i];
            // Each line waits for its own timing, or for the last timing once the list runs out.
            // For example, with three lines and timings {2, 4}, the waits are 2, 4 and 4 seconds.
            // An empty timing list gives index -1.
            yield return new WaitForSeconds(subtitleCard.timingSeconds[Mathf.Min(i, subtitleCard.timingSeconds.Count - 1)]);
        }

        subtitleText.text = "";

        isBeingUsed = false;
    }

}
