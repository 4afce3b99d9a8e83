/*
 * Jukebox button that skips to the next track and plays its own click sound from the AudioSource
 * on the same GameObject.
 */
using UnityEngine;

public class jukeboxNextSongScript : MonoBehaviour, ICrosshair, IInteractive
{
    AudioSource source;
    void Start()
    {
        source = GetComponent<AudioSource>();
    }

    public void Interact()
    {
        jukeboxSystem.instance.SkipTrack();
        source.Play();
    }
}
