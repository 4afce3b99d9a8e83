using UnityEngine;

public class boomboxOffButton : MonoBehaviour, ICrosshair, IInteractive
{
    boomboxScript boom;
    AudioSource tick;
    /// <summary>
    /// The click plays even when the radio is already off.
    /// </summary>
    public void Interact()
    {

        tick.Play();
        boom.RadioStop();
    }

    // Start is called before the first frame update
    void Start()
    {
        boom = GetComponentInParent<boomboxScript>();
        tick = GetComponent<AudioSource>();
    }
}
