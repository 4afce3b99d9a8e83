/*
 * Acts as a one-shot trigger: the first time the player enters, it starts the guard's sequence and
 * the loading screen; hashap blocks repeats until reload.
 */
using GameManagement;
using UnityEngine;

public class guardTrigger : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.transform.name == "Main Character" && !this.hashap)
		{
			this.hashap = true;
			this.sec.StartSeq();
			UtilityScript.StartLoading();
		}
	}

	[SerializeField]
	private secGuardAIBurgerBarn sec;

	private bool hashap;
}
