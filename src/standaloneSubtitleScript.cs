/*
 * Component whose Start and Update are both empty, so it adds no behaviour.
 */
using UnityEngine;

public class standaloneSubtitleScript : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
