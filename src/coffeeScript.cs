/*
 * Update polls the Use key and the controller's Action3 release each frame and calls Usage. Usage
 * acts only after OnEquip sets usable and while no equip is in progress. It caffeinates the
 * player, grants energy and health, counts the drink persistently and removes the item at the end
 * of the frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using InControl;
using KinematicCharacterController.Examples;
using Steamworks;

public class coffeeScript : MonoBehaviour, ICrosshair, IUsable
{
    InputDevice id;
    public bool usable { get; set; }
    public bool isBeingUsed { get; set; }

    public float caffeineTime;

    public void OnEquip()
    {
        usable = true;
    }

    public void OnThrow()
    {
        usable = false;
    }

    public void Usage()
    {
        if(usable)
        {
            if(!newPlayerInteraction.instance.isEquipping && !newPlayerInteraction.instance.isEquipFromInventory)
            {
                newPlayerInteraction.instance.UseItem();
                playerHudScript.instance.Caffeinate();
                ExampleCharacterController.instance.isCaffeinated = true;
                // Adds to any remaining caffeine time rather than replacing it. With caffeineTime
                // 10 and 4 seconds left, the timer becomes 14.
                ExampleCharacterController.instance.caffeineTimer += caffeineTime;
                for (int i = 0; i < 3; i++)
                {
                    playerHudScript.instance.AddEnergy();
                }
                playerHudScript.instance.AddHealth();
                StartCoroutine(DestroyDelay());

                // The count persists across sessions, and from the tenth coffee on, every drink
                // requests the achievement again.
                int coffeesdrank = FileBasedPrefs.GetInt("coffeesdrank", 0);
                coffeesdrank++;
                FileBasedPrefs.SetInt("coffeesdrank", coffeesdrank);
                if(coffeesdrank >= 10)
                {
                    // Without the Steam API this only logs a message, after all the effects above
                    // have been applied.
                    try
                    {
                        SteamUserStats.SetAchievement("ACH_Coffee");
                        SteamUserStats.StoreStats();
                    }
                    catch
                    {
                        Debug.Log("Could not find Steam API, skipping...");
                    }
                }
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        id = InputManager.ActiveDevice;
        if (inputManager.instance.GetKeyDown(KeybindingActions.Use) || id.Action3.WasReleased)
        {
            Usage();
        }
    }

    IEnumerator DestroyDelay()
    {
        yield return new WaitForEndOfFrame();
        Destroy(transform.transform.gameObject);
    }
}
