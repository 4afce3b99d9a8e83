/*
 * Runs the diner counter. A customer entering the trigger becomes the current customer, and 2.5
 * seconds later the shared simulation manager generates an order. A loose plate with food is
 * compared against that order. A match hides the ticket and, after one second, sends the customer
 * away, clears the customer flags here and on the manager, counts the serve and pays the player.
 * The static instance lets other scripts call ForceCompletedOrder, which skips the comparison.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class dinerOrderTrigger : MonoBehaviour
{
    public static dinerOrderTrigger instance;
    public bool hasCustomer;
    public GameObject currentCustomer;
    private void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Both checks run for every entering collider. Only a plate with no parent and at least one
    /// food item gets compared.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Customer" && !hasCustomer)
        {
            currentCustomer = other.transform.gameObject;
            hasCustomer = true;
            StartCoroutine(OrderSequence());
        }
        if (other.transform.parent == null)
        {
            dinerPlateScript fd;
            fd = other.transform.GetComponent<dinerPlateScript>();
            if (fd != null)
            {
                if(fd.foodItems.Count > 0)
                {
                    if(OrderCheck(retroSimulationManager.instance.orderedItems, fd.foodItems))
                    {
                        StartCoroutine(CorrectOrderDelay());
                    }
                    else
                    {
                        print("Wrong Order");
                    }
                }
            }
        }
    }
    public void ForceCompletedOrder()
    {
        StartCoroutine(CorrectOrderDelay());
    }
    /// <summary>
    /// Expects currentCustomer to have been set by an earlier customer entry, because every step
    /// after the wait reads it.
    /// </summary>
    IEnumerator CorrectOrderDelay()
    {
        retroSimulationManager.instance.dinerTicket.SetActive(false);
        print("Correct Order");
        yield return new WaitForSeconds(1);
        currentCustomer.GetComponent<retroCustomerAnimationScript>().Served();
        currentCustomer.GetComponent<retroCustomerAnimationScript>().Explode();
        currentCustomer.GetComponent<retroCustomerScript>().OffNav();
        currentCustomer.GetComponent<retroCustomerScript>().Leave();
        hasCustomer = false;
        retroSimulationManager.instance.hasCustomer = false;
        retroSimulationManager.instance.totalCustomersServed++;
        retroSimulationManager.instance.TakePicture();
        retroSimulationManager.instance.ScareSeqControl();
        // Integer Random.Range excludes its upper bound, so the payment is 15 to 29.
        playerHudScript.instance.AddMoney(Random.Range(15, 30));
    }
    IEnumerator OrderSequence()
    {

        yield return new WaitForSeconds(2.5f);
        retroSimulationManager.instance.GenerateOrder();
    }
    /// <summary>
    /// Sorts both lists in place, so the caller's lists are reordered, then compares them index by
    /// index. For example, order [Fries, Burger] and plate [Burger, Fries] both sort to [Burger,
    /// Fries] and match.
    /// </summary>
    public bool OrderCheck(List<string> custorder, List<string> properorder)
    {
        custorder.Sort();
        properorder.Sort();
        for (int i = 0; i < custorder.Count; i++)
        {
            if (i >= properorder.Count || custorder[i] != properorder[i])
                return false;
        }
        return true;
    }
}
