/*
 * Toggles a door's "Open" animator bool on each interaction and ignores further interactions for
 * half a second after each toggle, using isOpening as a lock.
 */
using System.Collections;
using UnityEngine;

public class basicDoorScript : MonoBehaviour,ICrosshair,IInteractive
{
    public Animator anim;
    public bool isOpening;
    public bool isOpen;

    public void Interact()
    {
        if (!isOpening)
        {
            isOpen = !isOpen;
            if (isOpen)
            {
                anim.SetBool("Open", true);
            }
            if (!isOpen)
            {
                anim.SetBool("Open", false);
            }
            StartCoroutine(InteractionDelay());
        }
    }

    public void Start()
    {
        // Replaces any Animator assigned in the inspector with the one on this object, and resets
        // the door to closed.
        anim = GetComponent<Animator>();
        isOpen = false;
    }

    IEnumerator InteractionDelay()
    {
        isOpening = true;
        yield return new WaitForSeconds(0.5f);
        isOpening = false;
    }
}
