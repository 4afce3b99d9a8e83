/*
 * Switches every diner appliance between running and stopped as one unit, with EnableAppliances
 * and DisableAppliances mirroring each other step for step and the public appliancesEnabled flag
 * recording which one ran last. Awake publishes the component through the static instance, and
 * both switch methods read the current day from progressManager to decide whether the hot dog
 * warmer and the last indicator light take part.
 */
using UnityEngine;

/// <summary>
/// Turns off + on all the small appliances in the diner. (Fryer, drinks, ovens, etc)
/// Also adds in some audio for that cool vintage diner feel.
/// </summary>
public class applianceControlScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to whichever instance woke most recently.
    /// </summary>
    public static applianceControlScript instance;
    [SerializeField] grilltopScript[] grills;
    [SerializeField] fryerBasketScript[] fryers;
    [SerializeField] drinkMachineScript[] drinkMachines;
    [SerializeField] bakedGoodsButtonScript bakingOven;
    [SerializeField] hotdog_WarmerScript hotdogs;
    [SerializeField] indicatorLightScript[] indicator;
    [Header("Audio References")]
    [SerializeField] private AudioSource[] turnOnSounds;
    [SerializeField] private AudioSource[] runSounds;
    [SerializeField] private AudioSource[] turnOffSounds;
    [SerializeField] private AudioSource sweepSource;
    [SerializeField] private AudioClip[] sweepClips;
    public bool appliancesEnabled;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void Awake()
    {
        instance = this;
    }

    public void EnableAppliances()
    {
        appliancesEnabled = true;
        // ToggleGrill flips each grill rather than setting it, so the grills match the other
        // appliances only while Enable and Disable calls alternate.
        foreach (grilltopScript grill in grills)
        {
            grill.ToggleGrill();
        }
        foreach (fryerBasketScript fryer in fryers)
        {
            fryer.isTurnedOn = true;
        }
        foreach (drinkMachineScript drinkMachine in drinkMachines)
        {
            drinkMachine.isTurnOn = true; 
        }
        bakingOven.isTurnedOn = true;
        // From day 4 onward the hot dog warmer and the final indicator light join the cycle; on
        // earlier days both are left alone.
        int day = progressManager.instance.currentDay;
        if (day >= 4)
        {
            hotdogs.isHot = true;
        }
        foreach (AudioSource source in turnOnSounds)
        {
            // Each start sound gets a random pitch from 0.8 to 1.1, so repeated switch-ons don't
            // sound identical.
            source.pitch = Random.Range(0.8f, 1.1f);
            source.Play();
        }
        foreach (AudioSource source in runSounds)
        {
            source.Play();
        }
        if (day <= 3)
        {
            // Stops one short of the end, so on days 1 to 3 the last light is never toggled; with
            // four lights, only indices 0, 1 and 2 come on.
            for (int d = 0; d < indicator.Length - 1; d++)
            {
                indicator[d].ToggleOn();
            }
        }
        else
        {
            foreach (indicatorLightScript indic in indicator)
            {
                indic.ToggleOn();
            }
        }
        // Only assigns the clip; nothing here plays it.
        sweepSource.clip = sweepClips[1];
    }

    public void DisableAppliances()
    {
        appliancesEnabled = false;
        foreach (grilltopScript grill in grills)
        {
            grill.ToggleGrill();
        }
        foreach (fryerBasketScript fryer in fryers)
        {
            fryer.isTurnedOn = false;
        }
        foreach (drinkMachineScript drinkMachine in drinkMachines)
        {
            drinkMachine.isTurnOn = false;
        }
        bakingOven.isTurnedOn = false;
        int day = progressManager.instance.currentDay;
        if (day >= 4)
        {
            hotdogs.isHot = false;
        }
        // The looping run sounds stop before the shutdown sounds start.
        foreach (AudioSource source in runSounds)
        {
            source.Stop();
        }
        foreach (AudioSource source in turnOffSounds)
        {
            source.Play();
        }
        if (day <= 3)
        {
            for (int d = 0; d < indicator.Length - 1; d++)
            {
                indicator[d].ToggleOff();
            }
        }
        else
        {
            foreach (indicatorLightScript indic in indicator)
            {
                indic.ToggleOff();
            }
        }
        sweepSource.clip = sweepClips[0];
    }

    /// <summary>
    /// Goes through the child applianceButton's Interact rather than calling Enable or Disable
    /// directly.
    /// </summary>
    public void Toggle()
    {
        GetComponentInChildren<applianceButton>().Interact();
    }
}
