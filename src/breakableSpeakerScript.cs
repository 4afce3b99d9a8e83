/*
 * Turns a fixed speaker into a loose physics object the first time a heavy body hits it hard
 * enough: gravity and physics switch on, the looping audio gives way to a one-shot break clip, and
 * the object is re-tagged and moved to layer 31.
 */
using RootMotion.Dynamics;
using UnityEngine;

public class breakableSpeakerScript : MonoBehaviour
{
    private bool hasBroken;

    public AudioClip breakSound;

    private void Start()
    {
        
    }

    private void Update()
    {
        
    }

    private void OnCollisionEnter(Collision col)
    {
        if(!hasBroken && col.rigidbody != null && col.rigidbody.mass > 1)
        {
            // A squared relative speed above 5 means an impact faster than about 2.24 units per
            // second.
            if(col.relativeVelocity.sqrMagnitude > 5)
            {
                hasBroken = true;
                Rigidbody rb = transform.GetComponent<Rigidbody>();
                rb.useGravity = true;
                rb.isKinematic = false;
                AudioSource speaker = transform.GetComponent<AudioSource>();
                speaker.Stop();
                speaker.clip = breakSound;
                speaker.loop = false;
                speaker.Play();
                transform.tag = "Equippable";
                transform.gameObject.layer = 31;
            }
        }
    }
}
