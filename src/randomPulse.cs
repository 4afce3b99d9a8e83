/*
 * Pushes the Rigidbody in a random direction with up to 15 units of force at Start, and again
 * every frame unless onlyOnStart is set.
 */
using UnityEngine;

public class randomPulse : MonoBehaviour
{
	public bool onlyOnStart;

	private Rigidbody rb;

	private void Start()
	{
		rb = GetComponent<Rigidbody>();
		rb?.AddForce(Random.insideUnitSphere * 15f);
	}

	private void Update()
	{
		if (!onlyOnStart)
		{
			rb.AddForce(Random.insideUnitSphere * 15f);
		}
	}
}
