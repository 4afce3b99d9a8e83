/*
 * Lets a held food item be eaten in several bites when the use input fires. Each bite adds energy
 * and health twice, consumes food and spawns crumbs at the camera. The final bite also tells the
 * player interaction to use up the item. If the item is a happy bar, that bite counts it in the
 * saved prefs toward a Steam achievement and then destroys the object at end of frame. OnEquip and
 * OnThrow switch the usable flag that gates all of this.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using InControl;
using Steamworks;
using GameManagement;
public class multiEdibleItemScript : MonoBehaviour, ICrosshair, IUsable
{
    int useCount;
    public int useTotal;
    [SerializeField]
    GameObject ediblePiece;
    public bool usable { get; set; }
    public bool isBeingUsed { get; set; }

    InputDevice id;

    public bool isHappyBar;

    public void OnEquip()
    {
        usable = true;
    }
    public void OnThrow()
    {
        usable = false;
    }
    void Start()
    {
        // Starts at 1, so with useTotal 3 the first two uses are bites and the third finishes the
        // item; a useTotal of 1 or less finishes on the first use.
        useCount = 1;
    }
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
        Destroy(transform.gameObject);
    }

    public void Usage()
    {
        // Use is ignored until OnEquip sets usable, and while the player is equipping, equipping
        // from inventory, has equipManual set or is paused.
        if (usable && !newPlayerInteraction.instance.isEquipping && !newPlayerInteraction.instance.isEquipFromInventory && !newPlayerInteraction.instance.equipManual && !playerFunctionHelper.instance.playerIsPaused)
        {
            if (useCount < useTotal)
            {
                for(int i = 0; i < 2; i++)
                {
                    playerHudScript.instance.AddEnergy();
                    playerHudScript.instance.AddHealth();
                }
                useCount++;
                playerHudScript.instance.ConsumeFood();
                Object.Instantiate(Resources.Load<GameObject>("Particles/Food Crumbs"), Camera.main.transform.position, Quaternion.identity);
                // The piece is hidden on the first bite and is not shown again here.
                ediblePiece.SetActive(false);
                
            }
            else
            {
                newPlayerInteraction.instance.UseItem();

                for(int i = 0; i < 2; i++)
                {
                    playerHudScript.instance.AddEnergy();
                    playerHudScript.instance.AddHealth();
                }
                playerHudScript.instance.ConsumeFood();
                Object.Instantiate(Resources.Load<GameObject>("Particles/Food Crumbs"), Camera.main.transform.position, Quaternion.identity);

                if(isHappyBar)
                {
                    // The count persists across sessions under the happybarseaten key, starting
                    // from 0 when the key is absent.
                    int barsEaten = FileBasedPrefs.GetInt("happybarseaten", 0);
                    barsEaten++;
                    FileBasedPrefs.SetInt("happybarseaten", barsEaten);

                    // The achievement is requested on every happy bar from the tenth on; if the
                    // Steam call throws, the error is caught and logged.
                    if(barsEaten >= 10)
                    {
                        try
                        {
                            SteamUserStats.SetAchievement("ACH_Bars");
                            SteamUserStats.StoreStats();
                        }
                        catch
                        {
                            Debug.LogError("Could not find steamworks");
                        }
                    }
                }

                // Destruction is deferred to the end of the frame instead of happening inside
                // Usage.
                StartCoroutine(DestroyDelay());
            }
           
        }
    }
}
