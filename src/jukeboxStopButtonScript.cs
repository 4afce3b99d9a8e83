/*
 * Jukebox button that stops playback and plays its own click sound from the AudioSource on the
 * same GameObject.
 */
using UnityEngine;

public class jukeboxStopButtonScript : MonoBehaviour, ICrosshair, IInteractive
{
    AudioSource source;
    void Start()
    {
        source = GetComponent<AudioSource>();
    }

    public void Interact()
    {
        jukeboxSystem.instance.StopMusic();
        source.Play();
    }
}
