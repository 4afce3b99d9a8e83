/*
 * Food item held by the player: while equipped, pressing the Use binding or releasing the
 * controller's Action3 button consumes it. Consumption is refused while the player is equipping or
 * paused; otherwise it applies the configured health and energy gains and losses through
 * playerHudScript, spawns crumb particles, and can switch the view to reality and count toward an
 * achievement. The item then destroys itself at the end of that frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using InControl;

public class edibleItemScript : MonoBehaviour, ICrosshair, IUsable
{
    InputDevice id;
    public int healthAdd;
    public int energyAdd;
    public int healthHurt;
    public int energyHurt;
    public bool drowziness;

    public bool isHappyBar;

    public bool usable { get; set; }

    public bool isBeingUsed { get; set; }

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
        // All four flags on the shared newPlayerInteraction and playerFunctionHelper instances
        // must be clear, and usable is true only between OnEquip and OnThrow.
        if (usable && newPlayerInteraction.instance.isEquipping == false && newPlayerInteraction.instance.isEquipFromInventory == false && newPlayerInteraction.instance.equipManual == false && playerFunctionHelper.instance.playerIsPaused == false)
        {
            newPlayerInteraction.instance.UseItem();


            if (healthAdd > 0)
            {
                // Gains are applied one unit per call, so healthAdd of 3 calls AddHealth three
                // times, while losses pass the whole amount in a single call.
                for(int i = 0; i < healthAdd; i++)
                {
                    playerHudScript.instance.AddHealth();
                }
            }

            if(healthHurt > 0)
            {
                playerHudScript.instance.RemoveHealth(healthHurt, "normal");
            }

            if (energyAdd > 0)
            {
                for (int i = 0; i < energyAdd; i++)
                {
                    playerHudScript.instance.AddEnergy();
                }
            }

            if (energyHurt > 0)
            {
                playerHudScript.instance.TakeEnergyDamage(energyHurt);
            }

            playerHudScript.instance.ConsumeFood();

            Instantiate(Resources.Load("Particles/Food Crumbs") as GameObject, Camera.main.transform.position, Quaternion.identity);

            if(drowziness == true)
            {
                // woke and the reality transition are always set here; the focus switch runs only
                // when a focusManagerScript exists in the scene.
                progressManager.instance.woke = 1;
                postProcessingControlScript.instance.TransitionToReality();
                if(focusManagerScript.instance != null)
                {
                    focusManagerScript.instance.InitializeSwitch();
                }
            }

            if(isHappyBar == true)
            {
                // Running count of eaten happy bars kept in the prefs file; from the tenth bar on,
                // every bar sets the achievement again.
                int hb = FileBasedPrefs.GetInt("happybarseaten", 0);
                hb++;
                FileBasedPrefs.SetInt("happybarseaten", hb);

                if(hb >= 10)
                {
                    // Any exception from the Steamworks calls is caught and logged, so the rest of
                    // Usage still runs.
                    try
                    {
                        Steamworks.SteamUserStats.SetAchievement("ACH_Bars");
                        Steamworks.SteamUserStats.StoreStats();
                    }
                    catch
                    {
                        Debug.LogError("Could not find steamworks");
                    }

                }

            }
            // The object is removed at the end of this frame, after the consumption above has been
            // applied.
            StartCoroutine(DestroyDelay());
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The active device is read every frame; Usage itself decides whether a press has any
        // effect.
        id = InputManager.ActiveDevice;

        if(inputManager.instance.GetKeyDown(KeybindingActions.Use) || id.Action3.WasReleased)
        {
            Usage();
        }
    }

    IEnumerator DestroyDelay()
    {
        yield return new WaitForEndOfFrame();
        Destroy(transform.gameObject);
    }
}
