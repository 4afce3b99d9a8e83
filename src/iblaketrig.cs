/*
 * Starts the intro sequence the first time Main Character enters, then removes itself.
 */
using UnityEngine;

public class iblaketrig : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		if (other.transform.name == "Main Character")
		{
			iBlakeScript.instance.BeginIntroSeq();
			Object.Destroy(base.gameObject);
		}
	}
}
