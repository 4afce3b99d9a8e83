/*
 * Jukebox button that starts playback of the selected album and plays its own click sound from the
 * AudioSource on the same GameObject.
 */
using UnityEngine;

public class jukeboxPlaySongButton : MonoBehaviour, ICrosshair, IInteractive
{
    AudioSource source;
    void Start()
    {
        source = GetComponent<AudioSource>();
    }

    public void Interact()
    {
        jukeboxSystem.instance.PlayMusic();
        source.Play();
    }
}
