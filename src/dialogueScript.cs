using UnityEngine;
using GameManagement;

/// <summary>
/// A spoken line: the first time the player walks into its trigger while this component is
/// enabled, it plays its voice clip and the matching subtitle card.
/// </summary>
public class dialogueScript : MonoBehaviour
{
    [SerializeField] AudioSource voice;
    [SerializeField] int subtitleIndex;

    bool hashap;

    void OnTriggerEnter(Collider other)
    {
        // Trigger messages reach disabled scripts too, so the enabled state is checked here.
        if (!enabled || hashap || other.transform.name != "Main Character")
        {
            return;
        }
        hashap = true;
        if (voice != null)
        {
            voice.Play();
        }
        UtilityScript.StartSubtitle(subtitleIndex);
    }
}
