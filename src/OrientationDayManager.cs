/*
 * On day 0, read from progressManager when the scene starts, waits 1.5 seconds and then calls
 * Interact once on the kitchen and playground light switches; on any other day it does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class orientationDayManager : MonoBehaviour
{
    [SerializeField] GameObject orientationObjects;

    int currentDay;

    [SerializeField]
    [Header("Bespoke Bullshit")]
    lightSwitchScript kitchenLights;
    [SerializeField] lightSwitchScript playgroundLights;

    void Start()
    {
        currentDay = progressManager.instance.currentDay;

        if (currentDay == 0)
        {
            StartCoroutine(Delay());
        }
        else return;
    }

    void Update()
    {
        
    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(1.5f);
        kitchenLights.Interact();
        playgroundLights.Interact();
    }
}
