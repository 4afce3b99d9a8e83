/*
 * Moves a customer's NavMeshAgent between queue spots held by the burger farm manager. On start,
 * it picks a waiting position from the number of overflow customers and stores that spot as
 * lineIndex. MoveUp later steps that index down by one after a one-second delay, stopping at zero.
 * Awake writes each new customer into the static instance, so that field refers to the most
 * recently awakened one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;

public class burgerFarmCustomerScript : MonoBehaviour
{
    public static burgerFarmCustomerScript instance;
    [SerializeField] public GameObject bagHoldingSpot;
    NavMeshAgent agent;
    GameObject player;
    public int lineIndex;
    public bool hasOrdered = false;
    public bool hasOrder = false;

    [SerializeField] public List<int> fellowCustomers;

    void Awake(){
        instance = this;
    }
    
    void Start()
    {
        player = GameObject.Find("Main Character");
        
        agent = GetComponent<NavMeshAgent>();
        // A random priority from 1 to 98 varies which agent yields when customers crowd the same
        // spots.
        agent.avoidancePriority = UnityEngine.Random.Range(1, 99);

        // With N overflow customers the spot is N-1, so a count of 0 and a count of 1 both map to
        // spot 0.
        if(burgerFarmManager.instance.overflowCustomers.Count > 0){
            agent.SetDestination(burgerFarmManager.instance.waitingPositions[burgerFarmManager.instance.overflowCustomers.Count - 1].transform.position);
            lineIndex = burgerFarmManager.instance.overflowCustomers.Count - 1;
        }
        else{
            agent.SetDestination(burgerFarmManager.instance.waitingPositions[burgerFarmManager.instance.overflowCustomers.Count].transform.position);
            lineIndex = burgerFarmManager.instance.overflowCustomers.Count;
        }
    }

    public void MoveUp(){
        StartCoroutine(MoveUpDelay());
    }

    public void ProceedToOrderWindow(){
        
        agent.SetDestination(burgerFarmManager.instance.linePositions[1].transform.position);
    }

    public void LeaveRestaurant(){
        agent.SetDestination(GameObject.Find("Despawn Customer").transform.position);
    }

    IEnumerator MoveUpDelay(){
        yield return new WaitForSeconds(1f);
        
        lineIndex -= 1;

        if (lineIndex < 0){ lineIndex = 0; }
        agent.SetDestination(burgerFarmManager.instance.waitingPositions[lineIndex].transform.position);
    }
}
