/*
 * Removes this collected-page display at load unless its pageID was saved as collected.
 */
using UnityEngine;

public class collectedPageScript : MonoBehaviour
{
	public string pageID;

	private void Start()
	{
		if (FileBasedPrefs.GetInt(pageID, 0) == 0)
		{
			Object.Destroy(base.gameObject);
		}
	}
}
