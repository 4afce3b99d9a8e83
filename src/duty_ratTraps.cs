/*
 * Springs every rat trap and counts them, then counts back down on each CheckComplete call,
 * reporting the duty done when the count reaches zero.
 */
using UnityEngine;

public class duty_ratTraps : MonoBehaviour
{
    public static duty_ratTraps instance;
    [SerializeField] private GameObject[] ratTraps;
    public int trapCount;
    void Awake () {
        instance = this;
    }
    void Start()
    {
        
    }

    public void SnapRats ()
    {
        for (int i = 0; i < ratTraps.Length; i++) {
            ratTraps[i].GetComponent<mouseTrapScript>().SnapTrap();
            trapCount++;
        }
    }

    public void CheckComplete ()
    {
        trapCount--;

        // With three snapped traps the third call hits zero; any later call drops below zero, is
        // clamped back to 0 and reports the duty again.
        if (trapCount <= 0) {
            trapCount = 0;
            dutyManagerScript.instance.SatisfyDuty("- Pick up and reset rat traps around exterior", dutyManagerScript.Duties.reset_traps);
        }
    }  
}
