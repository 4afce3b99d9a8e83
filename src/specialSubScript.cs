/*
 * Starts subtitle 0 1.4 seconds after subdelay is called, through a coroutine on this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class specialSubScript : MonoBehaviour
{
    public void subdelay()
    {
        StartCoroutine(SUBD());
    }

    IEnumerator SUBD()
    {
        yield return new WaitForSeconds(1.4f);
        GameManagement.UtilityScript.StartSubtitle(0);
    }
}
