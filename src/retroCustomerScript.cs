/*
 * On Start, walks a spawned customer to the manager's order position, and Leave sends it to the
 * scene object named "Exit Position". OffNav only stops the agent turning the body.
 */
using UnityEngine;
using UnityEngine.AI;

public class retroCustomerScript : MonoBehaviour
{
    NavMeshAgent agent;

    public void OffNav()
    {
        agent.updateRotation = false;
    }

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        agent.SetDestination(retroSimulationManager.instance.orderPosition.transform.position);
    }

    void Update()
    {
        
    }

    public void Leave()
    {
        agent.SetDestination(GameObject.Find("Exit Position").transform.position);
    }
}
