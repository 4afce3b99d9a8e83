/*
 * Jukebox button that moves the album cursor back and plays its own click sound from the
 * AudioSource on the same GameObject.
 */
using UnityEngine;

public class jukeboxPreviousButton : MonoBehaviour, ICrosshair, IInteractive
{
    AudioSource source;
    void Start()
    {
        source = GetComponent<AudioSource>();
    }

    public void Interact()
    {
        jukeboxSystem.instance.PreviousAlbum();
        source.Play();
    }
}
