/*
 * Runs an in-world vending machine whose stock is vendingItems and whose current choice is
 * selectionIndex. Start appends pawnItems to the stock, registers their prefabs with
 * pawnShopScript and shows the first item. StockDelay later drops a jukebox or TV already saved as
 * owned, picks a random item and advances past it. The next, previous and select buttons all work
 * on selectionIndex and call LoadItem to refresh the sprite and localized text. Buying checks
 * progressManager's currency, charges through playerHudScript, then spawns the prefab at spawnPos
 * or shows a delivery popup. Collectibles set collectibleManager flags, and the jukebox and TV
 * also leave the stock and are reported as Steam achievements.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Steamworks;
using GameManagement;

public class stealAndSellVendingDepotScript : MonoBehaviour
{
    [Header("Debug Stuff")]
    [SerializeField] public List<vendingItem> vendingItems = new List<vendingItem>();
    /// <summary>
    /// Start copies these into vendingItems, so they are sold here, and it also hands each one's
    /// item prefab to pawnShopScript.
    /// </summary>
    [SerializeField] public List<vendingItem> pawnItems = new List<vendingItem>();
    /// <summary>
    /// Index into vendingItems that LoadItem and SelectItemButton read directly, so it must point
    /// inside the list whenever either one runs.
    /// </summary>
    [HideInInspector] public int selectionIndex;
    [HideInInspector] public float playerCurrency;
    [HideInInspector] public bool isActive;

    /// <summary>
    /// soundSource plays when the player can't afford the item; selectSound plays on a purchase.
    /// </summary>
    [SerializeField] private AudioSource soundSource, selectSound;
    bool isDispensing;

    /// <summary>
    /// Non-delivered purchases are instantiated at this object's position with identity rotation.
    /// </summary>
    [SerializeField] private GameObject spawnPos;
    [SerializeField] private AudioSource spawnSound;

    [Header("Screen Stuff")]
    [SerializeField] public Image image;
    [SerializeField] public TextMeshProUGUI descrip;

    void Start()
    {
        for (int i = 0; i < pawnItems.Count; i++)
        {
            vendingItems.Add(pawnItems[i]);

            pawnShopScript.instance.AddPawnItems(pawnItems[i].item);
        }


        // Shows the item at the default index 0 until StockDelay filters the stock and picks
        // again.
        LoadItem();

        StartCoroutine(StockDelay());
    }

    /// <summary>
    /// Waits 3 s, removes the owned one-off items, picks a random index, waits 3 s more, then steps
    /// once with NextItemButton. The item finally shown is the one after the random pick.
    /// </summary>
    IEnumerator StockDelay()
    {
        yield return new WaitForSeconds(3f);
        for (int i = vendingItems.Count - 1; i >= 0; i--)
        {



            // Walking backward, a removal only shifts items already checked; an item removed as
            // the jukebox is not checked again as the TV.
            if (vendingItems[i].name == "Old Jukebox Vending Item" && FileBasedPrefs.GetInt(vendingItems[i].playerPrefID) == 1)
            {
                // Remove takes out the first entry equal to this item, not necessarily index i.
                vendingItems.Remove(vendingItems[i]);
            }
            else if (vendingItems[i].name == "Flatscreen TV Vending Item" && FileBasedPrefs.GetInt(vendingItems[i].playerPrefID) == 1)
            {
                vendingItems.Remove(vendingItems[i]);
            }
        }
            // The int overload of Random.Range excludes the upper bound, so with 5 items this
            // gives 0 to 4.
            selectionIndex = Random.Range(0, vendingItems.Count);
        yield return new WaitForSeconds(3f);
        // Advances from the random pick; with 4 items a pick of 3 wraps to 0.
        NextItemButton();
    }

    void Update()
    {
    }

    /// <summary>
    /// Steps forward with wrap-around. With 3 items, index 0 becomes 1 and index 2 becomes 0. The
    /// else branch also catches an index left past the end after a removal and resets it to 0.
    /// </summary>
    public void NextItemButton()
    {
        if (selectionIndex < vendingItems.Count - 1)
        {
            selectionIndex++;
            LoadItem();
        }
        else if (selectionIndex >= vendingItems.Count - 1)
        {
            selectionIndex = 0;
            LoadItem();
        }
    }

    /// <summary>
    /// Steps back with wrap-around; from index 0 it jumps to the last item, so with 3 items 0
    /// becomes 2.
    /// </summary>
    public void PreviousItemButton()
    {
        if (selectionIndex > 0)
        {
            selectionIndex--;
            LoadItem();
        }
        else
        {
            selectionIndex = vendingItems.Count - 1;
            LoadItem();
        }
    }

    public void SelectItemButton()
    {
        if (!isDispensing)
        {
            // Affordability is read from progressManager's currency rather than the playerCurrency
            // field, and a cost equal to the balance is allowed.
            if (progressManager.instance.currency >= vendingItems[selectionIndex].cost)
            {
                //dispense item, minus the price of the item you it
                selectSound.Play();
                // The money is taken before the item is delivered or spawned.
                playerHudScript.instance.RemoveMoney(vendingItems[selectionIndex].cost);


                // Delivered-only items spawn nothing here; the player only gets a popup in the
                // current language, and a language not listed shows none.
                if (vendingItems[selectionIndex].deliveredOnly)
                {
                    switch (progressManager.instance.language)
                    {
                        case "English":
                            UtilityScript.ContextPopup("Collectibles", "Your item will be delivered to your Apartment");
                            break;
                        case "Spanish":
                            UtilityScript.ContextPopup("Artículos coleccionables", "El objeto se enviará a tu domicilio.");
                            break;
                        case "Portuguese":
                            UtilityScript.ContextPopup("Colecionáveis", "Seu item será entregue no seu apartamento");
                            break;
                        case "Russian":
                            UtilityScript.ContextPopup("Коллекции", "Товар будет доставлен в вашу квартиру.");
                            break;
                        case "French":
                            UtilityScript.ContextPopup("Objets à collectionner", "Cet objet sera directement livré chez toi");
                            break;
                        case "Turkish":
                            UtilityScript.ContextPopup("Koleksiyon Ürünleri", "Nesnen Dairene getirilecek");
                            break;
                        case "Simplified Chinese":
                            UtilityScript.ContextPopup("收藏品", "收藏品将会直接送到你的公寓");
                            break;
                        case "Traditional Chinese":
                            UtilityScript.ContextPopup("收藏品", "你的物品已送達你的公寓");
                            break;
                        case "Korean":
                            UtilityScript.ContextPopup("수집품", "아이템은 당신의 아파트로 보내집니다.");
                            break;
                        case "Japanese":
                            UtilityScript.ContextPopup("アイテム獲得", "アイテムはアパートに送られます");
                            break;
                        case "Italian":
                            UtilityScript.ContextPopup("Collezionabili", "Il tuo oggetto sarà consegnato al tuo appartamento");
                            break;
                        case "German":
                            UtilityScript.ContextPopup("Sammlerstücke","Der Artikel wird zu dir nach Hause geliefert.");
                            break;
                        case "Polish":
                            UtilityScript.ContextPopup("Przedmioty do zebrania", "Twój przedmiot zostanie dostarczony do twojego mieszkania.");
                            break;
                    }
                }
                else
                    Instantiate(vendingItems[selectionIndex].item, spawnPos.transform.position, Quaternion.identity);
                // Plays for both delivered and spawned items, since only the Instantiate belongs
                // to the else.
                spawnSound.Play();

                // Collectibles are told apart by the item's name string, so renaming an item asset
                // changes which branch runs.
                if (vendingItems[selectionIndex].collectible)
                {
                    if (vendingItems[selectionIndex].name == "Old Jukebox Vending Item")
                    {
                        collectibleManager.instance.jukebox = 1;
                        // After Remove, selectionIndex points at the item that followed; the
                        // camera and TV checks below are skipped for it.
                        vendingItems.Remove(vendingItems[selectionIndex]); //Remove the Jukebox from the vending machine already FUCKER
                        // Steam errors are caught and logged, so the purchase and the removal
                        // still stand without Steam.
                        try
                        {
                            SteamUserStats.SetAchievement("ACH_Jukebox");
                            SteamUserStats.StoreStats();
                        }
                        catch
                        {
                            Debug.LogWarning("Could not connect to steam");
                        }
                        // This steps on from the item that slid into the removed slot. With [A,
                        // Jukebox, C, D] at index 1, removal leaves C at index 1 and this moves to
                        // D. If the jukebox was last, the index lands past the end and wraps to 0.
                        NextItemButton();
                    }
                    else if (vendingItems[selectionIndex].name == "Digital Camera Vending Item")
                        collectibleManager.instance.camera = 1;
                    else if (vendingItems[selectionIndex].name == "Flatscreen TV Vending Item")
                    {
                        collectibleManager.instance.flatScreen = 1;
                        // Same removal and step as the jukebox, so the item after the TV is
                        // skipped in the same way.
                        vendingItems.Remove(vendingItems[selectionIndex]);
                        try
                        {
                            SteamUserStats.SetAchievement("ACH_Flatscreen");
                            SteamUserStats.StoreStats();
                        }
                        catch
                        {
                            Debug.LogWarning("Could not connect to steam");
                        }
                        NextItemButton();
                    }
                }
            }
            else
            {
                //buzzer sound, you cant afford this item
                soundSource.Play();
            }
        }
    }

    /// <summary>
    /// Sets the sprite and the English description first. The switch then swaps in the localized
    /// text, so a language not listed keeps the English text.
    /// </summary>
    void LoadItem()
    {
        image.sprite = vendingItems[selectionIndex].vendingImage;
        descrip.text = vendingItems[selectionIndex].description;

        switch (progressManager.instance.language)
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
        }
    }
}
