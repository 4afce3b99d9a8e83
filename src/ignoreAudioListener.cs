/*
 * Starts this object's AudioSource on wake and keeps it playing while the global AudioListener is
 * paused.
 */
using UnityEngine;

public class ignoreAudioListener : MonoBehaviour
{
    void Awake()
    {
        AudioSource s = GetComponent<AudioSource>();
        s.ignoreListenerPause = true;
        s.Play();
    }
}
