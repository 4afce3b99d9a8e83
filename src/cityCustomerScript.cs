/*
 * Sends a customer's NavMeshAgent to a random end point and retries once after five seconds if no
 * path exists. During chaos with the saved defeat flag set, it re-rolls the agent's speed every 3
 * to 5 seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class cityCustomerScript : MonoBehaviour
{
	private NavMeshAgent agent;

	private void Start()
	{
		agent = GetComponent<NavMeshAgent>();
		agent.avoidancePriority = Random.Range(0, 99);
		agent.SetDestination(cityCustomerManagerScript.instance.GetEndPoint());
		StartCoroutine(EmergencyCheck());
		if (cityChaosScript.instance.chaos && progressManager.instance.defeatCharlie == 1)
		{
			StartCoroutine(Speed());
		}
	}

	private IEnumerator EmergencyCheck()
	{
		yield return new WaitForSeconds(5f);
		if (!agent.hasPath)
		{
			agent.SetDestination(cityCustomerManagerScript.instance.GetEndPoint());
		}
	}

	private IEnumerator Speed()
	{
		while (true)
		{
			yield return new WaitForSeconds(Random.Range(3, 6));
			// Integer Range, so speeds are whole numbers from 3 to 14.
			agent.speed = Random.Range(3, 15);
		}
	}
}
