/*
 * Plays the guitar's clip on interaction, and ignores presses until the clip length plus 0.05
 * seconds has passed.
 */
using System.Collections;
using UnityEngine;

public class bassGuitar : MonoBehaviour,ICrosshair,IInteractive
{
    AudioSource source;
    bool playing;

    public void Interact()
    {
        if (playing == false)
        {
            StartCoroutine(PlaySong());
        }
    }

    void Start()
    {
        source = GetComponent<AudioSource>();
    }

    IEnumerator PlaySong()
    {
        playing = true;
        source.Play();
        yield return new WaitForSeconds(source.clip.length + 0.05f);
        playing = false;
    }
}
