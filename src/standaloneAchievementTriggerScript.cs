/*
 * Unlocks the named Steam achievement when the player enters this trigger, logging instead if the
 * Steam call fails.
 */
using Steamworks;
using UnityEngine;

public class standaloneAchievementTriggerScript : MonoBehaviour
{
	public string ach;

	private void OnTriggerEnter(Collider other)
	{
		// The double negation means this passes only when the entering object's name is exactly
		// "Main Character".
		if (!(other.transform.name != "Main Character"))
		{
			try
			{
				SteamUserStats.SetAchievement(ach);
				SteamUserStats.StoreStats();
			}
			catch
			{
				Debug.Log("Could not find Steam API, skipping...");
			}
		}
	}
}
