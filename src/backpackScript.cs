/*
 * A placeable backpack that stores up to eight items by swallowing them through its trigger
 * collider. Accepted items are reparented under it and deactivated, and Interact releases them one
 * at a time, oldest first. When the player touches it, the backpack hands itself to
 * progressManager, which keeps it as a child and marks hasBackpack. The trigcool coroutine briefly
 * switches the trigger off and clears takingItem, so it both throttles withdrawals and keeps a
 * released item from being pulled straight back in. DelayDelete removes this backpack when
 * progressManager already holds another.
 */
using System.Collections;
using System.Collections.Generic;
using GameManagement;
using TMPro;
using UnityEngine;

/// <summary>
/// A utility crafted item that is pretty much an inventory.
/// </summary>
public class backpackScript : MonoBehaviour, ICrosshair, IInteractive
{
    /// <summary>
    /// Contained Inventory Items
    /// </summary>
    public List<GameObject> containedItems;
    [SerializeField] private AudioSource backpackSource;
    [SerializeField] private AudioClip[] backpackClips;
    /// <summary>
    /// The trigger collider that items enter through; trigcool switches it off and on.
    /// </summary>
    BoxCollider trig;
    /// <summary>
    /// True from the moment an item is released until trigcool re-enables the trigger, which blocks
    /// a second withdrawal in that window.
    /// </summary>
    bool takingItem;
    // Start is called before the first frame update
    void Start()
    {
        trig = GetComponent<BoxCollider>();
        // The trigger stays off for 0.8 seconds after spawning, so nothing is absorbed straight
        // away.
        StartCoroutine(trigcool());
        // After 2 seconds, this backpack destroys itself if progressManager already holds a
        // different one, so only the registered backpack survives.
        StartCoroutine(DelayDelete());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only these five tags are stored; an armed burger bomb is tagged "NO" and passes through.
        if (other.transform.tag == "Equippable" || other.transform.tag == "Sandwich Topping" || other.transform.tag == "Meat" || other.transform.tag == "Finished Food Item" || other.transform.tag == "Crafted Item")
        {
            // Only loose items or items under "Savable Item Manager" are taken. Anything parented
            // elsewhere, including items already inside this backpack, is skipped.
            if (other.transform.parent == null || other.transform.parent.name == "Savable Item Manager")
            {
                // Capacity is eight: with seven stored, one more fits; at eight, the popup below
                // shows instead.
                if (containedItems.Count < 8)
                {
                    other.transform.parent = this.transform;
                    containedItems.Add(other.transform.gameObject);
                    backpackSource.clip = backpackClips[Random.Range(0, backpackClips.Length)];
                    backpackSource.Play();
                    // A deactivated item keeps its place in containedItems and its parent until
                    // Interact restores it.
                    other.transform.gameObject.SetActive(false);
                }
                else
                {
                    // Unlisted languages show no popup.
                    switch (progressManager.instance.language)
                    {
                        case "English":
                            UtilityScript.ContextPopup("Backpack Full", "It's too full! Take some items out first");
                            break;
                        case "Spanish":
                            UtilityScript.ContextPopup("Mochila llena", "Está demasiado llena. Saca antes algunos objetos.");
                            break;
                        case "Portuguese":
                            UtilityScript.ContextPopup("Mochila cheia", "Está cheia demais! Tire alguns itens primeiro!");
                            break;
                        case "Russian":
                            UtilityScript.ContextPopup("Рюкзак наполнен", "Больше места нет! Выньте из него что-нибудь!");
                            break;
                        case "French":
                            UtilityScript.ContextPopup("Sac à dos plein", "Il est plein à craquer\u00A0! Retires-en quelques objets\u00A0!");
                            break;
                        case "Turkish":
                            UtilityScript.ContextPopup("Sırt Çantası Dolu", "Çok dolu! İlk önce bazı nesneleri dışarı çıkar”!");
                            break;
                        case "Simplified Chinese":
                            UtilityScript.ContextPopup("背包已满", "放太多东西了！先拿一部分出来！");
                            break;
                        case "Traditional Chinese":
                            UtilityScript.ContextPopup("背包塞滿", "太滿了！先拿一些東西出來！");
                            break;
                        case "Korean":
                            UtilityScript.ContextPopup("가방 공간 없음", "가방이 가득 찼습니다! 우선 아이템을 몇 개 빼세요!");
                            break;
                        case "Japanese":
                            UtilityScript.ContextPopup("バックパックがいっぱいです", "いっぱいです！まずアイテムを取り除いてください！");
                            break;
                        case "Italian":
                            UtilityScript.ContextPopup("Zaino pieno", "È troppo pieno! Prima tira fuori alcuni oggetti!");
                            break;
                        case "German":
                            UtilityScript.ContextPopup("Rucksack voll", "Da passt nichts mehr rein! Nimm erst etwas heraus!");
                            break;
                        case "Polish":
                            UtilityScript.ContextPopup("Plecak jest pełen", "Plecak jest wypełniony po brzegi! Najpierw wyjmij trochę przedmiotów!");
                            break;
                    }
                }
            }
        }
        // Runs independently of the item check above.
        if (other.transform.name == "Main Character")
        {
            // PlayClipAtPoint uses a temporary source, so the sound survives this object being
            // deactivated a few lines later.
            AudioSource.PlayClipAtPoint(backpackClips[Random.Range(0, backpackClips.Length)], transform.position, 0.25f);
            // Parents the backpack under progressManager and stores it as the held backpack;
            // DelayDelete compares against this reference.
            transform.parent = progressManager.instance.transform;
            progressManager.instance.backpack = this.gameObject;
            progressManager.instance.hasBackpack = 1;
            playerHudScript.instance.backPackIcon.SetActive(true);
            gameObject.SetActive(false);
        }
    }

    public void Interact()
    {
        // Withdrawals always take index 0, so items come out in the order they went in.
        if (containedItems.Count > 0 && !takingItem)
        {
            takingItem = true;
            var rb = containedItems[0].transform.GetComponent<Rigidbody>();
            // Turns the trigger off for 0.8 seconds, so the item placed just above isn't
            // reabsorbed immediately.
            StartCoroutine(trigcool());
            containedItems[0].SetActive(true);
            rb.velocity = new Vector3(0, 0, 0);
            containedItems[0].transform.parent = null;
            // The item is placed 0.25 units above the backpack, then nudged upward by a force of
            // 5.
            containedItems[0].transform.position = transform.position + Vector3.up * 0.25f;
            containedItems.RemoveAt(0);
            rb.AddForce(Vector3.up * 5.0f);
        }
        // Checked after a withdrawal, so taking out the last item also shows the empty popup. With
        // one item stored, a single Interact ejects it, the count drops to 0 and the message
        // appears.
        if (containedItems.Count <= 0)
        {
            switch (progressManager.instance.language)
            {
                case "English":
                    UtilityScript.ContextPopup("Backpack Empty", "It's completely empty, fill it with items then equip it by touching it");
                    break;
                case "Spanish":
                    UtilityScript.ContextPopup("Mochila vacía", "No contiene nada. Llénala antes con algunos objetos.");
                    break;
                case "Portuguese":
                    UtilityScript.ContextPopup("Mochila vazia", "Está completamente vazia, coloque itens primeiro!");
                    break;
                case "Russian":
                    UtilityScript.ContextPopup("Рюкзак пуст", "Он совершенно пуст. Сначала положите в него что-нибудь.");
                    break;
                case "French":
                    UtilityScript.ContextPopup("Sac à dos vide", "Ton sac est vide, commence par le remplir");
                    break;
                case "Turkish":
                    UtilityScript.ContextPopup("Sırt Çantası Boş", "Tamamen boş, ilk önce onu nesneler ile doldur");
                    break;
                case "Simplified Chinese":
                    UtilityScript.ContextPopup("背包空闲", "空荡荡的，赶紧放点东西进去");
                    break;
                case "Traditional Chinese":
                    UtilityScript.ContextPopup("背包空空如也", "全是空的，先放點東西進去");
                    break;
                case "Korean":
                    UtilityScript.ContextPopup("가방 비었음", "가방이 텅 비었습니다. 우선 아이템으로 채우세요.");
                    break;
                case "Japanese":
                    UtilityScript.ContextPopup("バックパックは空です", "中は空です。アイテムを入れてください");
                    break;
                case "Italian":
                    UtilityScript.ContextPopup("Zaino vuoto", "È completamente vuoto, prima riempilo con degli oggetti");
                    break;
                case "German":
                    UtilityScript.ContextPopup("Rucksack leer", "Da drin herrscht gähnende Leere. Fülle ihn erst mit ein paar Sachen.");
                    break;
                case "Polish":
                    UtilityScript.ContextPopup("Plecak jest pusty", "W plecaku nic nie ma, najpierw wypełnij go przedmiotami.");
                    break;
            }
        }
    }

    /// <summary>
    /// Apart from throttling, this is the only place takingItem is cleared.
    /// </summary>
    IEnumerator trigcool()
    {
        trig.enabled = false;
        yield return new WaitForSeconds(0.8f);
        trig.enabled = true;
        takingItem = false;
    }

    IEnumerator DelayDelete()
    {
        yield return new WaitForSeconds(2.0f);
        // If progressManager holds no backpack yet, this one stays.
        if (progressManager.instance.backpack != null)
        {
            if (progressManager.instance.backpack != this.gameObject)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
