/*
 * Gives the IValue value property the inspector-set moneyValue, copied once in Start.
 */
using UnityEngine;

public class standaloneValueScript : MonoBehaviour, IValue
{
	public int moneyValue;

	public int value { get; set; }

	private void Start()
	{
		value = moneyValue;
	}
}
