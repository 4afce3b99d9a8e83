/*
 * Interacting clocks out through timeClockSystem when progressManager's hasWorked is 1, and
 * otherwise uses the clock.
 */
using UnityEngine;

public class timeClockInteraction : MonoBehaviour, ICrosshair, IInteractive
{
    public void Interact()
    {
        if (progressManager.instance.hasWorked == 1)
        {
            timeClockSystem.instance.ClockOut();
        }
        else
        {
            timeClockSystem.instance.UseClock();
        }
    }
}
