/*
 * Jukebox button that moves the album cursor forward and plays its own click sound, which it
 * expects on the same GameObject.
 */
using UnityEngine;

public class jukeboxNextButton : MonoBehaviour, ICrosshair, IInteractive
{
    AudioSource source;
    void Start()
    {
        source = GetComponent<AudioSource>();
    }

    public void Interact()
    {
        jukeboxSystem.instance.NextAlbum();
        source.Play();
    }
}
