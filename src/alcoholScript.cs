/*
 * Drinkable held item. Each frame it checks the Use keybinding or a release of Action3 on the
 * active InControl device. When the item is usable and the player is not equipping, it applies the
 * drink's effects and removes itself. OnEquip and OnThrow switch the usable gate on and off.
 */
using System.Collections;
using System.Collections.Generic;
using InControl;
using UnityEngine;

public class alcoholScript : MonoBehaviour, ICrosshair, IUsable
{

    private InputDevice id;

    public int healthAdd;
    public int energyAdd;
    public int healthHurt;
    public int energyHurt;

    public bool drowziness;
    public bool alcoholic;
    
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
        if (usable && !newPlayerInteraction.instance.isEquipping && !newPlayerInteraction.instance.isEquipFromInventory)
        {
            // Every drink adds 15 to the HUD invincibility timer, turns on the drunk
            // post-processing and costs 3 energy. These happen before the per-item values are
            // applied.
            newPlayerInteraction.instance.UseItem();
            playerHudScript.instance.invTimer = playerHudScript.instance.invTimer + 15;
            playerHudScript.instance.invincible = true;
            postProcessingControlScript.instance.Drunk();
            playerHudScript.instance.TakeEnergyDamage(3);

            if (healthAdd > 0)
            {
                // AddHealth takes no amount, so healthAdd is applied as that many single calls.
                // For example, 3 gives three calls.
                for (int i = 0; i < healthAdd; i++)
                {
                    playerHudScript.instance.AddHealth();
                }
            }

            if (healthHurt > 0)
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

            playerHudScript.instance.ConsumeBeverage();

            Instantiate(Resources.Load<GameObject>("Particles/Food Crumbs"), Camera.main.transform.position,
                Quaternion.identity);

            // The object is destroyed by a coroutine after the current frame ends, not right away.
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
        // The active device is read again every frame, so whichever controller is in use at the
        // moment counts.
        id = InputManager.ActiveDevice;
        if (inputManager.instance.GetKeyDown(KeybindingActions.Use) || id.Action3.WasReleased)
        {
            Usage();
        }
    }
    
    IEnumerator DestroyDelay()
    {
        yield return new WaitForEndOfFrame();
        
        Destroy(this.transform.gameObject);
    }
}
