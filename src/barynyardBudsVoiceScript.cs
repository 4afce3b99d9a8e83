/*
 * Plays a rotating series of voice quips when the object is interacted with, and shows the
 * subtitle that matches the player's chosen language. Interact starts the Speak coroutine. Speak
 * selects a subtitle array from the language string and plays the clip at the shared quipIndex. It
 * then advances the index and uses canSpeak to ignore further presses until that clip's length has
 * passed.
 */
using System.Collections;
using UnityEngine;

public class barynyardBudsVoiceScript : MonoBehaviour,ICrosshair,IInteractive
{
    [SerializeField]
    public AudioSource source;
    [SerializeField]
    private AudioClip[] quips;
    /// <summary>
    /// Index into quips and every subtitle array; Increment wraps it, so each language array needs
    /// an entry at every index quips has or the lookup throws.
    /// </summary>
    private int quipIndex;
    
    [SerializeField]private subtitleScript[] english;
    [SerializeField]private subtitleScript[] spanish;
    [SerializeField]private subtitleScript[] portuguese;
    [SerializeField]private subtitleScript[] russian;
    [SerializeField]private subtitleScript[] french;
    [SerializeField]private subtitleScript[] turkish;
    [SerializeField]private subtitleScript[] simpchin;
    [SerializeField]private subtitleScript[] tradchin;
    [SerializeField]private subtitleScript[] korean;
    [SerializeField]private subtitleScript[] japanese;
    [SerializeField]private subtitleScript[] italian;
    [SerializeField]private subtitleScript[] german;
    [SerializeField]private subtitleScript[] polish;
    
    /// <summary>
    /// Cleared while a quip plays, so presses during playback start a coroutine that does nothing.
    /// </summary>
    private bool canSpeak = true;

    public void Interact()
    {
        StartCoroutine(Speak());
    }

    IEnumerator Speak()
    {
        if(canSpeak)
        {
            // A language string matching no case shows no subtitle, but the clip below still
            // plays.
            switch (progressManager.instance.language)
            {
                case "English":
                    screenspaceSubtitleSystem.instance.StartSubtitle(english[quipIndex]);
                    break;
                case "Spanish":
                    screenspaceSubtitleSystem.instance.StartSubtitle(spanish[quipIndex]);
                    break;
                case "Portuguese":
                    screenspaceSubtitleSystem.instance.StartSubtitle(portuguese[quipIndex]);
                    break;
                case "Russian":
                    screenspaceSubtitleSystem.instance.StartSubtitle(russian[quipIndex]);
                    break;
                case "French":
                    screenspaceSubtitleSystem.instance.StartSubtitle(french[quipIndex]);
                    break;
                case "Turkish":
                    screenspaceSubtitleSystem.instance.StartSubtitle(turkish[quipIndex]);
                    break;
                case "Simplified Chinese":
                    screenspaceSubtitleSystem.instance.StartSubtitle(simpchin[quipIndex]);
                    break;
                case "Traditional Chinese":
                    screenspaceSubtitleSystem.instance.StartSubtitle(tradchin[quipIndex]);
                    break;
                case "Korean":
                    screenspaceSubtitleSystem.instance.StartSubtitle(korean[quipIndex]);
                    break;
                case "Japanese":
                    screenspaceSubtitleSystem.instance.StartSubtitle(japanese[quipIndex]);
                    break;
                case "Italian":
                    screenspaceSubtitleSystem.instance.StartSubtitle(italian[quipIndex]);
                    break;
                case "German":
                    screenspaceSubtitleSystem.instance.StartSubtitle(german[quipIndex]);
                    break;
                case "Polish":
                    screenspaceSubtitleSystem.instance.StartSubtitle(polish[quipIndex]);
                    break;
            }
            canSpeak = false;
            source.clip = quips[quipIndex];
            source.Play();
            // Advancing before the wait is harmless because source.clip already holds the quip
            // just started, so the wait below uses its length.
            Increment();
            yield return new WaitForSeconds(source.clip.length);
            canSpeak = true;
        }
    }
    void Increment()
    {
        quipIndex++;
        // With 3 quips, index 2 becomes 3, which is greater than 2, so it wraps back to 0.
        if(quipIndex > quips.Length-1)
        {
            quipIndex = 0;
        }
    }
}
