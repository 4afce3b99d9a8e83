/*
 * Switches the AuraCamera on, off, then on again across two end-of-frame waits, so it ends up
 * enabled.
 */
using System.Collections;
using Aura2API;
using UnityEngine;

public class resetAuraCam : MonoBehaviour
{
	private AuraCamera auraCam;

	private void Start()
	{
		auraCam = GetComponent<AuraCamera>();
		StartCoroutine(ResetAuraCam());
	}

	public IEnumerator ResetAuraCam()
	{
		auraCam.enabled = true;
		yield return new WaitForEndOfFrame();
		auraCam.enabled = false;
		yield return new WaitForEndOfFrame();
		auraCam.enabled = true;
		yield return null;
	}
}
