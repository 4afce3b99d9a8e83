/*
 * Implements IScary as an alarm. StartScare runs a coroutine that marks the scare as happened and,
 * unless burgerFarmManager's acm flag is set, plays the attached AudioSource for two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class alarmScareScript : MonoBehaviour, IScary
{
    public bool hasHappened {  get; set;}
    private AudioSource source;

  

    public void StartScare()
    {
        StartCoroutine(Scare());
    }

    void Start()
    {
        
        source = GetComponent<AudioSource>();
    }


    IEnumerator Scare()
    {
        hasHappened = true;
        
        if (!burgerFarmManager.instance.acm)
        {
            source.Play();
            yield return new WaitForSeconds(2);
            source.Stop();
        }
        else 
        {
            yield return null;
        }
    }

  
}
