/*
 * On the first entry of any object whose name contains "Bag", glitches the HUD, swaps this
 * customer's visible model for evilHappy, advances the tutorial and plays the song.
 */
using UnityEngine;

public class tutorialCustomerScript : MonoBehaviour
{
    bool hashap;

    [SerializeField] AudioSource song;

    [SerializeField] GameObject evilHappy;

    [SerializeField] SkinnedMeshRenderer self;

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name.Contains("Bag") && !hashap)
        {
            // Set before the effects so later bags entering the trigger are ignored.
            hashap = true;

            playerHudScript.instance.GlitchNow();

            evilHappy.SetActive(true);
            self.enabled = false;

            tutorialManager.instance.IncrementTutorial();
            song.Play();
        }
    }
}
