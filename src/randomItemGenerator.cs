/*
 * In Start, spawns totalItems copies of randomly picked prefabs at this object's position with
 * random rotations. It does nothing when totalItems is zero or less.
 */
using System.Collections.Generic;
using UnityEngine;

public class randomItemGenerator : MonoBehaviour
{
	[SerializeField]
	public List<GameObject> randomItems;

	public int totalItems;

	public bool throwItems;

	private void Start()
	{
		if (totalItems <= 0)
		{
			return;
		}
		for (int i = 0; i < totalItems; i++)
		{
			GameObject obj = Object.Instantiate(randomItems[Random.Range(0, randomItems.Count)], new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z), Random.rotation);
			if (throwItems)
			{
				// Needs a Rigidbody on the prefab. Each axis is an int from -50 to 49, scaled by 5
				// to 9; (10, -20, 0) times 7 gives (70, -140, 0).
				obj.GetComponent<Rigidbody>().AddForce(new Vector3(Random.Range(-50, 50), Random.Range(-50, 50), Random.Range(-50, 50)) * Random.Range(5, 10), ForceMode.Impulse);
			}
		}
	}
}
