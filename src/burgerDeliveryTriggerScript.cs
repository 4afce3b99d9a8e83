/*
 * Judges a to-go bag dropped into the drive-thru trigger against the current drive-thru order,
 * then either penalizes a mismatch or pays out and sends the customer off. A bag counts only if
 * its object is named "To Go Bag", it has no parent, and the manager reports a waiting customer.
 * Items are compared first by count, then position by position, so the right items in a different
 * order still fail. After a successful delivery, a chain of timers clears the customer flag after
 * 5 seconds. Another 14 seconds later, it spawns an explosion and destroys the whole root object,
 * which Explode does at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class burgerDeliveryTriggerScript : MonoBehaviour
{
    void Start()
    {

    }


    void Update()
    {

    }

    private void OnTriggerEnter(Collider other) {

        if (other.transform.name == "To Go Bag"){
            bagScript temp = other.transform.GetComponent<bagScript>();
            if (temp.transform.parent == null && burgerFarmManager.instance.hasDriveThruCustomer){

                if (temp.foodItems.Count != burgerFarmManager.instance.driveThruOrder.Count){
                    
                    Destroy(temp.gameObject);
                    
                    dailyInfractionBoardScript.instance.AddInfractions("• Wrong amount of items given to drive thru customer");
                    dailyInfractionBoardScript.instance.AddStrike();

                    return;
                }
                else{

                    for (int i = 0; i < temp.foodItems.Count; i++){
                        // Elements are compared by index, so order matters as well as content.
                        if (temp.foodItems[i] != burgerFarmManager.instance.driveThruOrder[i]){
                            
                            Destroy(temp.gameObject);
                            
                            dailyInfractionBoardScript.instance.AddInfractions("• Wrong type of food given to drive thru customer");
                            dailyInfractionBoardScript.instance.AddStrike();
                            
                            return;
                        }
                    }

                    burgerFarmManager.instance.totalCustomersServed += 1;

                    // Integer Random.Range leaves out its upper bound, so the base is 8 or 9. On
                    // day 3 this pays 14 or 15.
                    int output = Random.Range(8, 10) + progressManager.instance.currentDay * 2;

                    playerHudScript.instance.AddMoney(output);
                    burgerFarmManager.instance.dailyMoneyTotal += output;

                    dailyInfractionBoardScript.instance.AddCustomerServed();
                    dailyInfractionBoardScript.instance.AddDailyIncome();

                    Destroy(temp.gameObject);

                    burgerDeliverySystemScript.instance.DriveAway();

                    StartCoroutine(DelayToNewCustomer());
                }
            }
        }  
    }

    IEnumerator DelayToNewCustomer(){
        yield return new WaitForSeconds(5f);
        
        burgerFarmManager.instance.hasDriveThruCustomer = false;
        StartCoroutine(Explosion());
    }

    IEnumerator Explosion(){
        yield return new WaitForSeconds(14f);
        
        Instantiate(Resources.Load<GameObject>("Large Explosion"), transform.position, Quaternion.identity);
        // Destroying the root removes the whole hierarchy that holds this trigger, so no later bag
        // can reach it.
        Destroy(transform.root.gameObject);
    }

    public void Explode(){
        Instantiate(Resources.Load<GameObject>("Large Explosion"), transform.position, Quaternion.identity);
        Destroy(transform.root.gameObject);
    }
}
