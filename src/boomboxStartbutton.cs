/*
 * Button on a boombox that starts its parent's radio with a click; it does nothing while the radio
 * is already playing.
 */
using UnityEngine;

public class boomboxStartbutton : MonoBehaviour, ICrosshair, IInteractive
{
    boomboxScript boom;
    AudioSource tick;
    public void Interact()
    {
        if (boom.isPlaying == false)
        {
            tick.Play();
            boom.RadioStart();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        boom = GetComponentInParent<boomboxScript>();
        tick = GetComponent<AudioSource>();
    }
}
