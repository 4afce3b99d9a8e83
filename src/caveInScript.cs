/*
 * Sets off a one-time cave-in when the player enters the trigger: the explosion object is shown,
 * the rubble appears a quarter second later, and when flood is set the sewer flashback manager
 * floods as well.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class caveInScript : MonoBehaviour
{
    [SerializeField]
    private GameObject explosion;
    [SerializeField]
    private GameObject rubble;

    private bool hashap;
    public bool flood;
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Main Character" && !hashap)
        {
            hashap = true;
            StartCoroutine(Delay());
        }
    }
    IEnumerator Delay()
    {
        explosion.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        rubble.SetActive(true);
        if (flood)
        {
            flashbackSequenceSewerManager.instance.Flood();
        }
    }
}
