/*
 * SnapTrap shows the rat and sets trapSet. ResetTrap hides the rat, clears trapSet and asks
 * duty_ratTraps to re-check completion.
 */
using UnityEngine;

public class ratTrapScript : MonoBehaviour
{
	[SerializeField]
	private GameObject rat;

	public bool trapSet;

	public void SnapTrap()
	{
		trapSet = true;
		rat.SetActive(true);
	}

	public void ResetTrap()
	{
		trapSet = false;
		rat.SetActive(false);
		duty_ratTraps.instance.CheckComplete();
	}
}
