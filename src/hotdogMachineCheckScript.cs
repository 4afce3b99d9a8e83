/*
 * Removes its own GameObject at start unless the current day is four or later.
 */
using UnityEngine;

public class hotdogMachineCheckScript : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        if(progressManager.instance.currentDay >= 4)
        {
            return;
        }
        Destroy(this.gameObject);
	}
}
