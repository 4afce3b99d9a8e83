/*
 * Counts trays: each AddTray call raises index by one, and nothing resets it.
 */
using UnityEngine;

public class trayAssemblyScript : MonoBehaviour, ICrosshair
{
	public int index;

	public void AddTray()
	{
		index++;
	}
}
