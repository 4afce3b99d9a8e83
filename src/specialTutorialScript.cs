/*
 * Opens the restaurant seven seconds after the scene starts, then three seconds later brings in
 * the first customer through the burgerFarmManager instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class specialTutorialScript : MonoBehaviour
{
    [SerializeField] GameObject lastTut;
    void Start()
    {
        StartCoroutine(Wait());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator Wait() {
        yield return new WaitForSeconds(7);
        burgerFarmManager.instance.OpenRestaurant();

        // Delays add up from Start, so the customer appears ten seconds in.
        yield return new WaitForSeconds(3);
        burgerFarmManager.instance.GenerateCustomer();
        burgerFarmManager.instance.hasCustomer = true;
    }
 }
