/*
 * A toilet that is fixed by interacting with it repeatedly. Each interaction while it is unfixed
 * plays a plunge sound and adds to the count. Reaching the total picked in Start marks it fixed,
 * resets the count, reports to the toilet event and plays a flush.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]

public class toilet : MonoBehaviour, IInteractive {

    public int plungeCount;
    private int plungeTotal;

    public bool isFixed;

    [SerializeField]
    private toiletEventScript tes;

    public AudioClip[] plungeSounds;
    public AudioClip[] flushSounds;
    private AudioSource source;

    void Start()
    {
        isFixed = true;
        // Integer range, so 5 to 11 plunges are needed, and the same total applies to every clog
        // of this toilet.
        plungeTotal = Random.Range(5, 12);
        source = GetComponent<AudioSource>();
    }

    public void Interact()
    {
        if (!isFixed)
        {
            plungeCount++;

            source.clip = plungeSounds[Random.Range(0, plungeSounds.Length)];
            source.Play();

            //once plunged enough, the toilet is fixed and the event is complete
            if (plungeCount >= plungeTotal)
            {
                isFixed = true;
                plungeCount = 0;
                tes.ToiletsFixed();
                source.clip = flushSounds[Random.Range(0, flushSounds.Length)];
                source.Play();
            }
        }
    }
}
