/*
 * Forwards a player interaction to the powerCycler on a parent object, but only while that cycler
 * is in _game.
 */
using UnityEngine;

public class powerCycler_button : MonoBehaviour, ICrosshair, IInteractive
{
	private powerCycler power;

	public void Interact()
	{
		if (power.phases == powerCycler.Phases._game)
		{
			power.SelectCycle();
		}
	}

	private void Start()
	{
		power = GetComponentInParent<powerCycler>();
	}
}
