/*
 * Forwards interaction to the driveThruControllerScript found from this object upward, with a
 * half-second lockout between toggles: canUse is cleared on each accepted press and set again by
 * the Wait coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class driveThruControllerHandleScript : MonoBehaviour, ICrosshair, IInteractive
{
    driveThruControllerScript dtcs;
    bool canUse;
    public void Interact()
    {
        if(canUse == true)
        {
            // Cleared before the toggle so further presses within 0.5 seconds are ignored.
            canUse = false;
            StartCoroutine(Wait());
            dtcs.Toggle();
        }
    }

    void Start()
    {
        dtcs = GetComponentInParent<driveThruControllerScript>();
        canUse = true;
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.5f);
        canUse = true;
    }
}
