/*
 * Sends a coffee shop customer, counted in totalCustomers, to a random order position, then to a
 * random exit once bailTimer runs out.
 */
using UnityEngine;
using UnityEngine.AI;

public class coffeeShopCustomerScript : MonoBehaviour
{
    [SerializeField] public GameObject bagHoldingSpot;
    private NavMeshAgent agent;

    float bailTimer;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        agent.avoidancePriority = Random.Range(1, 99);
        // The integer range gives 12 to 24 seconds, counted down only while the agent has no path.
        bailTimer = Random.Range(12, 25);
        ProceedToOrderWindow();
        coffeeShopManager.instance.totalCustomers++;
    }

    void Update()
    {
        if (!agent.hasPath)
        {
            bailTimer -= Time.deltaTime;
            // The timer stays expired, so every later frame without a path requests another random
            // exit.
            if(bailTimer <= 0)
            {
                LeaveRestaurant();
            }
        }
    }

    public void ProceedToOrderWindow()
    {
        agent.SetDestination(coffeeShopManager.instance.customerBusinessPositions[Random.Range(0, coffeeShopManager.instance.customerBusinessPositions.Length)].transform.position);
    }

    public void LeaveRestaurant()
    {
        agent.SetDestination(coffeeShopManager.instance.customerExitPositions[Random.Range(0, coffeeShopManager.instance.customerExitPositions.Length)].transform.position);
    }
}
