/*
 * Jukebox button that steps back one track and plays its own click sound from the AudioSource on
 * the same GameObject.
 */
using UnityEngine;

public class jukeboxPreviousTrackButton : MonoBehaviour, ICrosshair, IInteractive
{
    AudioSource source;
    void Start()
    {
        source = GetComponent<AudioSource>();
    }

    public void Interact()
    {
        jukeboxSystem.instance.RevertTrack();
        source.Play();
    }
}
