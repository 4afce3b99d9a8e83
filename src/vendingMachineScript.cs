/*
 * Runs a vending machine that starts on a random item. The arrow buttons move selectionIndex
 * around the item array with wrap-around, and each change refreshes the screen image and a
 * description chosen by the game language. Selecting charges the item's cost through the HUD when
 * progressManager's currency covers it. A normal machine then spawns the item at the dispense spot
 * at once; a coffee machine spawns it after eleven seconds and ignores further selections
 * meanwhile. Short funds play a denial sound instead. SelectOverride dispenses without charging,
 * and the scramble coroutine advances the selection every 0.4 seconds until stopped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class vendingMachineScript : MonoBehaviour
{
    [Header("Debug Stuff")]
    [SerializeField]
    vendingItem[] vendingItems;

    [HideInInspector]
    public int selectionIndex;

    [HideInInspector]
    public float playerCurrency;
    [HideInInspector]
    public bool isActive;

    [SerializeField]
    AudioClip[] sounds;
    [SerializeField]
    AudioSource soundSource;

    [SerializeField]
    GameObject dispenseSpot;

    [SerializeField]
    AudioSource selectSound;

    /// <summary>
    /// True only while CoffeeMachineDispense is waiting; both select paths do nothing while it is
    /// set.
    /// </summary>
    bool isDispensing;

    [SerializeField]
    public Transform keypadSpot;
    /// <summary>
    /// Handle set by StartScramble; StopScramble uses it, so StartScramble must be called first.
    /// </summary>
    Coroutine scramble;
    [HideInInspector]
    public bool isBeingHacked;

    [SerializeField]
    [Header("Screen Stuff")]
    public Image image;
    [SerializeField]
    public TextMeshProUGUI descrip;

    [SerializeField]
    public TextMeshProUGUI playerCurrencyDisplay;

    [Header("Variations")]
    public bool isCoffeeMachine;

    void Start()
    {
        selectionIndex = UnityEngine.Random.Range(0, vendingItems.Length);

        LoadItem();
    }

    void Update()
    {

    }

    //overcoding moment
    public void NextItemButton()
    {
        // Wraps forward: with 5 items, index 4 goes back to 0.
        if (selectionIndex < vendingItems.Length - 1)
        {
            selectionIndex++;
            LoadItem();
        }
        else if (selectionIndex >= vendingItems.Length -1)
        {
            selectionIndex = 0;
            LoadItem();
        }
    }

    public void PreviousItemButton()
    {
        if (selectionIndex > 0)
        {
            selectionIndex--;
            LoadItem();
        }
        else
        {
            // Wraps backward: with 5 items, index 0 goes to 4.
            selectionIndex = vendingItems.Length - 1;
            LoadItem();
        }
    }

    public void SelectItemButton()
    {
        if (!isDispensing)
        {
            // The balance is read from progressManager, but the money is taken through
            // playerHudScript.RemoveMoney.
            if (progressManager.instance.currency >= vendingItems[selectionIndex].cost)
            {
                playerHudScript.instance.RemoveMoney(vendingItems[selectionIndex].cost);

                if (isCoffeeMachine)
                {
                    // The cost is taken here, before the coffee appears eleven seconds later.
                    StartCoroutine(CoffeeMachineDispense());
                    selectSound.Play();
                }
                else
                {
                    Dispense();
                    selectSound.Play();
                }
            }
            else
            {
                // soundSource plays when funds are short; selectSound plays on success.
                soundSource.Play();
            }
        }
    }

    public void SelectOverride()
    {
        if (!isDispensing)
        {
            if (isCoffeeMachine)
            {
                StartCoroutine(CoffeeMachineDispense());
                selectSound.Play();
            }
            else
            {
                // HackDispense spawns items 0 to 3 whatever index it is given, so the array needs
                // at least four items.
                HackDispense(UnityEngine.Random.Range(0 ,vendingItems.Length));
                selectSound.Play();
            }
        }
    }

    void LoadItem()
    {
        // The switch below sets descrip.text again; any language not listed falls back to the
        // default description.
        image.sprite = vendingItems[selectionIndex].vendingImage;
        descrip.text = vendingItems[selectionIndex].description;

        switch(progressManager.instance.language)
        {
            case "English":
                descrip.text = vendingItems[selectionIndex].description;
                break;

            case "Spanish":
                descrip.text = vendingItems[selectionIndex].spanish;
                break;

            case "Portuguese":
                descrip.text = vendingItems[selectionIndex].portuguese;
                break;

            case "Russian":
                descrip.text = vendingItems[selectionIndex].russian;
                break;

            case "French":
                descrip.text = vendingItems[selectionIndex].french;
                break;

            case "Turkish":
                descrip.text = vendingItems[selectionIndex].turkish;
                break;

            case "Simplified Chinese":
                descrip.text = vendingItems[selectionIndex].simpChin;
                break;

            case "Traditional Chinese":
                descrip.text = vendingItems[selectionIndex].tradChin;
                break;

            case "Korean":
                descrip.text = vendingItems[selectionIndex].korean;
                break;

            case "Japanese":
                descrip.text = vendingItems[selectionIndex].japanese;
                break;

            case "Italian":
                descrip.text = vendingItems[selectionIndex].italian;
                break;

            case "German":
                descrip.text = vendingItems[selectionIndex].german;
                break;

            case "Polish":
                descrip.text = vendingItems[selectionIndex].polish;
                break;
            default:
                descrip.text = vendingItems[selectionIndex].description;
                break;
        }
    }

    void Dispense()
    {
        Instantiate(vendingItems[selectionIndex].item, dispenseSpot.transform.position, Quaternion.identity);

        // The item has already spawned; any exception from Steamworks is caught and only logged as
        // a warning.
        try
        {
            Steamworks.SteamUserStats.SetAchievement("ACH_Vending");
            Steamworks.SteamUserStats.StoreStats();
        }
        catch
        {
            Debug.LogWarning("Could not find steamworks");
        }
    }

    void HackDispense(int i)
    {
        // Four spawns at the same spot, items 0 to 3 in order.
        for (int loops = 0; loops < 4; loops++)
        {
            Instantiate(vendingItems[loops].item, dispenseSpot.transform.position, Quaternion.identity);
        }
        try
        {
            Steamworks.SteamUserStats.SetAchievement("ACH_Phreaky");
            Steamworks.SteamUserStats.StoreStats();
        }
        catch
        {
            Debug.LogError("Could not find steamworks.. skipping");
        }
    }

    IEnumerator CoffeeMachineDispense()
    {
        // The item is captured before the wait, so scrambling or button presses during the eleven
        // seconds do not change what comes out.
        GameObject selection = vendingItems[selectionIndex].item;

        isDispensing = true;

        yield return new WaitForSeconds(11.0f);

        Instantiate(selection, dispenseSpot.transform.position, Quaternion.identity);

        isDispensing = false;
    }

    public void StartScramble()
    {
        scramble = StartCoroutine(Scramble());
    }

    public void StopScramble()
    {
        StopCoroutine(scramble);
    }

    IEnumerator Scramble()
    {
        while (true)
        {
            // With 5 items the screen cycles through all of them every 2 seconds.
            yield return new WaitForSeconds(0.4f);
            NextItemButton();
        }
    }
}
