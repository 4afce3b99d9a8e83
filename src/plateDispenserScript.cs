/*
 * On Dispense, plays the lever's Pull animation, spawns a plate at dispensePosition with the lever
 * and dispense sounds, and blocks further dispensing for 0.75 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class plateDispenserScript : MonoBehaviour
{
    [SerializeField] private GameObject plate;
    [SerializeField] private GameObject dispensePosition;
    /// <summary>
    /// Cleared by Dispense and set again at the end of DispenseDelay, which limits dispensing to
    /// one plate per 0.75 s.
    /// </summary>
    bool canDispense;

    [SerializeField] private AudioSource dispenseSound;
    [SerializeField] private AudioSource leverSound;

    [SerializeField] private plateLeverScript dispenserLever;
    // Start is called before the first frame update
    void Start()
    {
        this.canDispense = true;
    }

    public void Dispense()
    {
        if (canDispense)
        {
            dispenserLever.anim.SetTrigger("Pull");
            this.canDispense = false;
            StartCoroutine(DispenseDelay());
        }
    }

    IEnumerator DispenseDelay()
    {
        leverSound.Play();
        // The plate appears as soon as the coroutine starts; only re-enabling the lever waits.
        Instantiate(this.plate, this.dispensePosition.transform.position, Quaternion.identity) ;
        dispenseSound.Play();
        yield return new WaitForSeconds(.75f);
        this.canDispense = true;
    }
}
