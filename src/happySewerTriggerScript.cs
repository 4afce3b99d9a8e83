/*
 * On the player's first entry, enables the explosion and the sewer figure. The figure reaching
 * this trigger first, or the player entering an endTrigger, removes it.
 */
using System;
using UnityEngine;

public class happySewerTriggerScript : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.transform.name == "Main Character")
		{
			if (!this.hashap)
			{
				this.hashap = true;
				this.explosion.SetActive(true);
				this.sewerHappy.SetActive(true);
			}
			// On an endTrigger, a first entry runs both blocks, so the figure is activated and
			// then destroyed in the same call.
			if (this.endTrigger)
			{
				this.hashap = true;
				UnityEngine.Object.Destroy(this.sewerHappy);
			}
		}
		if (other.transform.name == "Sewer Happy" && !this.hashap)
		{
			this.hashap = true;
			UnityEngine.Object.Destroy(this.sewerHappy);
		}
	}

	private bool hashap;

	[SerializeField]
	private GameObject sewerHappy;

	[SerializeField]
	private GameObject explosion;

	public bool endTrigger;
}
