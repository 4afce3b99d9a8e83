/*
 * Vehicle at the drive-thru: on start it looks up the delivery trigger by name, asks
 * burgerFarmManager for a new order and starts a honk sequence. Honking plays clip 0 after one
 * second, clip 1 a minute later and clip 2 thirty seconds after that; StopHonk ends the sequence
 * through the stored coroutine handle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class driveThruVehicleScript : MonoBehaviour
{
    GameObject deliveryZone;
    [SerializeField] AudioClip[] honks;
    [SerializeField] AudioSource honkSource;
    public Coroutine honk;
    // Start is called before the first frame update
    void Start()
    {
        deliveryZone = GameObject.Find("Vehicle Delivery Trigger");
        burgerFarmManager.instance.GenerateDriveThruOrder();

        honk = StartCoroutine(Honking());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void StopHonk()
    {
        // Uses the handle stored in Start; honks already played stay played, and any still pending
        // are skipped.
        StopCoroutine(honk);
    }

    IEnumerator Honking()
    {
        yield return new WaitForSeconds(1f);
        Honk(0);
        yield return new WaitForSeconds(60f);
        Honk(1);
        yield return new WaitForSeconds(30f);
        Honk(2);
    }

    public void Honk(int level)
    {
        // Every case plays honks[level], so level is the clip index; values outside 0 to 2 play
        // nothing.
        switch (level)
        {
            case 0:
                honkSource.clip = honks[level];
                honkSource.Play();
                break;
            case 1:
                honkSource.clip = honks[level];
                honkSource.Play();
                break;
            case 2:
                honkSource.clip = honks[level];
                honkSource.Play();
                break;
        }
    }
}
