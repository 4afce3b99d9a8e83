using UnityEngine;
using UnityEngine.AI;
using Restaurant;

/// <summary>
/// Customer that joins the queue by arrival order and loses patience after ordering.
/// </summary>
public class testCustomerScript : MonoBehaviour
{
	NavMeshAgent agent;  // Navmesh Agent
	restaurantManagement rm; // Restaurant Manager
	[Header("Customer Information")]
	public float waitingTime;	//Time the customer is willing to wait before leaving angry
	bool hasOrdered;	//Customer has ordered their food
	bool lostPatience;	//Customer lost patience and will leave angry
	public int linePosition;	//Line position in the queue
	GameObject waitPosition;	//Position where a customer will choose to stand and wait for food
	customerAnimationScript animScript; //reference to animation script
	[SerializeField]public GameObject trayPosition; //Sets a position for the employee to place the food

	// Start is called before the first frame update
	void Start()
    {
        agent = GetComponent<NavMeshAgent>(); // grabs the navmesh agent as a component
        rm = GameObject.Find("Restaurant Manager").GetComponent<restaurantManagement>(); //Finds the manager 
		animScript = GetComponent<customerAnimationScript>();
		// A waiting time of zero from the inspector means pick one at random, between 50 and 79
		// whole seconds with the int overload.
		if (waitingTime == 0)
		{
			waitingTime = Random.Range(50, 80); 
		}
		waitPosition = rm.waitPosition;
		// A random priority keeps agents from deadlocking when they push past each other in the
		// queue.
		agent.avoidancePriority = Random.Range(1, 100);
		rm.totalCustomersInRestaurant += 1;
		rm.totalCustomersSpawned += 1;
		BeginCustomer();
    }

    // Update is called once per frame
    void Update()
    {
		if (hasOrdered)
		{
			if (!lostPatience)
			{
				waitingTime -= Time.deltaTime;
				if (waitingTime <= 0)
				{
					lostPatience = true;
				}
			}
		}



    }

	public void BeginCustomer()
	{
		// Computed after this customer is counted, so the first customer gets slot 0.
		linePosition = rm.totalCustomersInRestaurant - 1;
		QueueCheck();
	}
    public void QueueCheck()
	{
		// Only slots 0 to 4 exist; a customer in any later slot gets no destination and stays
		// where it spawned.
		if (linePosition == 0)
		{
			agent.SetDestination(rm.customerLinePositions[0].transform.position);
		}
		else if (linePosition == 1)
		{
			agent.SetDestination(rm.customerLinePositions[1].transform.position);
		}
		else if (linePosition == 2)
		{
			agent.SetDestination(rm.customerLinePositions[2].transform.position);
		}
		else if (linePosition == 3)
		{
			agent.SetDestination(rm.customerLinePositions[3].transform.position);
		}
		else if (linePosition == 4)
		{
			agent.SetDestination(rm.customerLinePositions[4].transform.position);
		}
	}

	public void MoveToWait()
	{
		agent.SetDestination(waitPosition.transform.position);
		hasOrdered = true;
	}

	public void FindTable()
	{
		// Heads for the exit rather than a table despite the name.
		GameObject exitPosition = GameObject.Find("Exit Position");
		agent.SetDestination(exitPosition.transform.position);
	}

	public void LeaveAngry()
	{

	}


}
