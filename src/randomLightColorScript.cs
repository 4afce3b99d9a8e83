/*
 * Sets this object's Light to a random RGB colour over and over while the coroutine runs.
 */
using System.Collections;
using UnityEngine;

public class randomLightColorScript : MonoBehaviour
{
	private Light light;

	private void Start()
	{
		light = GetComponent<Light>();
		StartCoroutine(TVLIGHTING());
	}

	private void Update()
	{
	}

	private IEnumerator TVLIGHTING()
	{
		while (true)
		{
			// The int overload excludes 2, so the wait is always exactly 1 second.
			yield return new WaitForSeconds(Random.Range(1, 2));
			Color newColor = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
			light.color = newColor;
		}
	}
}
