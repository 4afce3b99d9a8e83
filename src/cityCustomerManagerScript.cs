/*
 * Spawns wandering customers. Every 10 to 14 seconds, while fewer than maxCustomers have been
 * spawned, it picks a male or female prefab with even odds and places it at a random spawn point.
 * customerCount only ever rises, so maxCustomers caps the total this manager ever spawns.
 * GetEndPoint gives customers a random destination.
 */
using System.Collections;
using UnityEngine;

public class cityCustomerManagerScript : MonoBehaviour
{
	[SerializeField]
	private GameObject[] spawnPoints;

	[SerializeField]
	private GameObject[] endPoints;

	private int customerCount;

	public int maxCustomers;

	public static cityCustomerManagerScript instance;

	private void Awake()
	{
		instance = this;
	}

	private void Start()
	{
		StartCoroutine(CustomerSpawner());
	}

	public Vector3 GetEndPoint()
	{
		return endPoints[Random.Range(0, endPoints.Length)].transform.position;
	}

	private IEnumerator CustomerSpawner()
	{
		while (true)
		{
			yield return new WaitForSeconds(Random.Range(10, 15));
			if (customerCount < maxCustomers)
			{
				if (Random.Range(0, 2) == 0)
				{
					Object.Instantiate(Resources.Load<GameObject>("AI/Wandering Male Customer"), spawnPoints[Random.Range(0, spawnPoints.Length)].transform.position, Quaternion.identity);
				}
				else
				{
					Object.Instantiate(Resources.Load<GameObject>("AI/Wandering Female Customer"), spawnPoints[Random.Range(0, spawnPoints.Length)].transform.position, Quaternion.identity);
				}
				customerCount++;
			}
		}
	}
}
