/*
 * Implements a one-off scare that marks itself as happened and then breaks each assigned glass
 * piece in array order, with a half-second wait before every break.
 */
using System.Collections;
using UnityEngine;

public class glassBreakScareScript : MonoBehaviour, IScary
{
	public bool hasHappened { get; set; }

	public void StartScare()
	{
		this.hasHappened = true;
		base.StartCoroutine(this.Break());
	}

	private IEnumerator Break()
	{
		for (int i = 0; i < this.glass.Length; i++)
		{
			yield return new WaitForSeconds(0.5f);
			this.glass[i].breakOverride();
		}
		yield break;
	}

	[SerializeField]
	private glassBreakScript[] glass;
}
