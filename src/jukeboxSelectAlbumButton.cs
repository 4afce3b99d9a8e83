/*
 * Jukebox button that loads the album under the cursor and plays its click sound from the
 * AudioSource on the same GameObject.
 */
using UnityEngine;

public class jukeboxSelectAlbumButton : MonoBehaviour, ICrosshair, IInteractive
{
    AudioSource source;
    void Start()
    {
        source = GetComponent<AudioSource>();
    }

    public void Interact()
    {
        jukeboxSystem.instance.SelectAlbum();

        // Repeated presses don't restart a click that is still sounding.
        if (!source.isPlaying)
        {
            source.Play();
        }
    }
}
