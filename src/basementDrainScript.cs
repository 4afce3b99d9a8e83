/*
 * Lets the player drain the basement once, which clears the keypad's underWater flag; Start
 * restores that state from the saved BasementDrain key.
 */
using GameManagement;
using UnityEngine;

public class basementDrainScript : MonoBehaviour, ICrosshair, IInteractive
{
    public static basementDrainScript instance;
    public bool hashap;
    [SerializeField]
    private keypadScript keypad;
    private void Start()
    {
        if (FileBasedPrefs.GetInt("BasementDrain", 0) == 1)
        {
            keypad.underWater = false;
        }
    }
    private void Awake()
    {
        instance = this;
    }
    public void Interact()
    {
        if (!hashap)
        {
            hashap = true;
            burgerFarmManager.instance.DrainBasement();
            keypad.underWater = false;
        }
    }
}
