/*
 * Destroys this poster at Start unless the pref named by playerpref equals 1.
 */
using UnityEngine;

public class recipePosterScript : MonoBehaviour
{
	public string playerpref;

	private void Start()
	{
		if (FileBasedPrefs.GetInt(playerpref, 0) != 1)
		{
			Object.Destroy(base.gameObject);
		}
	}
}
