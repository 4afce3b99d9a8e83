/*
 * Plays the HUD horror cue once for each playerPrefID: the saved flag removes the trigger on later
 * loads, and hashap blocks repeats within the current load.
 */
using System;
using UnityEngine;

public class horrorCueTrigger : MonoBehaviour
{
	private void Start()
	{
		if (FileBasedPrefs.GetInt(this.playerPrefID, 0) == 1)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.transform.name == "Main Character" && !this.hashap)
		{
			playerHudScript.instance.HorrorCue();
			FileBasedPrefs.SetInt(this.playerPrefID, 1);
			this.hashap = true;
		}
	}

	public string playerPrefID;

	private bool hashap;
}
