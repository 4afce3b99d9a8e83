/*
 * Collects baked goods that enter its trigger and, when the player starts it, bakes them for a
 * fixed time. OnTriggerEnter and OnTriggerExit keep the items list in step with what is inside the
 * oven. StartBaking refuses a second bake or an empty oven, then runs the Bake coroutine. Bake
 * closes the door and flags every listed item as baking, so each item's own Update accumulates
 * cook time; after a wait it clears the flags and reopens. The isBaking field is the only lock
 * between StartBaking and Bake.
 */
using GameManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bakedGoodsOvenScript : MonoBehaviour
{
    /// <summary>
    /// Filled at runtime by trigger events; whatever it holds when Bake starts is what gets baked.
    /// </summary>
    [SerializeField]
    public List<bakedGoodsScript> items;
    private Animator anim;
    /// <summary>
    /// Set by StartBaking and cleared at the end of Bake, so a StartBaking call during a bake does
    /// nothing.
    /// </summary>
    private bool isBaking;

    /// <summary>
    /// Needs at least two entries: index 0 is shown while idle and index 1 while baking, and Bake
    /// swaps them at both ends.
    /// </summary>
    [SerializeField]
    private GameObject[] buttons;

    /// <summary>
    /// Assigned in Awake, so whichever oven woke last is the one reachable through it.
    /// </summary>
    public static bakedGoodsOvenScript instance;

    [SerializeField]
    [Header("Audio")]
    private AudioSource cooking;

    [SerializeField]
    private AudioSource openSound;

    [SerializeField]
    private AudioSource closeSound;

    [SerializeField]
    private AudioSource buzz;

    /// <summary>
    /// Loaded from the saved upgrade_oven1 key in Start, or set by SetUpgrade.
    /// </summary>
    public bool upgrade1;

    void Start()
    {
        // GetComponentInParent also checks this object, so the Animator may sit here or on any
        // ancestor.
        anim = GetComponentInParent<Animator>();
        if (FileBasedPrefs.GetInt("upgrade_oven1", 0) == 1)
        {
            upgrade1 = true;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Only affects bakes started after this call, because Bake reads the flag once before it
    /// waits and hands it to the items it bakes.
    /// </summary>
    public void SetUpgrade()
    {
        upgrade1 = true;
    }

    public void StartBaking()
    {
        if (!isBaking)
        {
            if (items.Count > 0)
            {
                isBaking = true;
                StartCoroutine(Bake());
            }
            else
            {
                // An empty oven only shows a message, and a language not listed here shows nothing
                // at all.
                switch (progressManager.instance.language)
                {
                    case "English":
                        UtilityScript.ContextPopup("Cooking", "There's nothing in the oven!");
                        break;
                    case "Spanish":
                        UtilityScript.ContextPopup("Cocinado", "No hay nada en el horno.");
                        break;
                    case "Portuguese":
                        UtilityScript.ContextPopup("Cozinhando", "Não há nada no forno");
                        break;
                    case "Russian":
                        UtilityScript.ContextPopup("Готовка", "В духовке ничего нет.");
                        break;
                    case "French":
                        UtilityScript.ContextPopup("Cuisiner", "Il n'y a rien dans le four");
                        break;
                    case "Turkish":
                        UtilityScript.ContextPopup("Pişiriyorsun", "Fırında hiçbir şey yok");
                        break;
                    case "Simplified Chinese":
                        UtilityScript.ContextPopup("烹饪", "烤炉里空无一物");
                        break;
                    case "Traditional Chinese":
                        UtilityScript.ContextPopup("烹製", "烤箱裡沒有東西");
                        break;
                    case "Korean":
                        UtilityScript.ContextPopup("조리", "오븐에 아무것도 없습니다.");
                        break;
                    case "Japanese":
                        UtilityScript.ContextPopup("クッキング", "オーブンには何もありません");
                        break;
                    case "Italian":
                        UtilityScript.ContextPopup("Cucina", "Non c'è niente nel forno.");
                        break;
                    case "German":
                        UtilityScript.ContextPopup("Kochen", "Nichts im Ofen.");
                        break;
                    case "Polish":
                        UtilityScript.ContextPopup("Gotowanie", "Piekarnik jest pusty.");
                        break;
                }
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Colliders without a bakedGoodsScript are ignored, so the list holds only bakeable items.
        bakedGoodsScript bakedGood = other.transform.GetComponent<bakedGoodsScript>();
        if (bakedGood != null)
        {
            items.Add(bakedGood);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        bakedGoodsScript bakedGood = other.transform.GetComponent<bakedGoodsScript>();
        if (bakedGood != null)
        {
            // List.Remove drops only the first match and does nothing if the item is absent.
            items.Remove(bakedGood);
        }
    }

    private IEnumerator Bake()
    {
        buttons[0].SetActive(false);
        buttons[1].SetActive(true);
        anim.SetBool("Open", false);
        closeSound.Play();
        cooking.Play();
        // Copying the oven's flag here makes each item cook at the oven's speed for this bake,
        // whatever value it read at its own Start.
        foreach (bakedGoodsScript bakedGoodsScript in items)
        {
            bakedGoodsScript.GetComponent<bakedGoodsScript>().isBaking = true;
            bakedGoodsScript.upgrade1 = upgrade1;
        }
        // The wait times pair with the items' 30-unit cook threshold: without the upgrade, 31 s at
        // 1x gives about 31, just over 30; with it, 15 s at 3x gives about 45.
        if (!upgrade1)
        {
            yield return new WaitForSeconds(31f);
        }
        else
        {
            yield return new WaitForSeconds(15f);
        }
        // Items still listed when the wait ends stop accumulating, but their cookAmount is kept,
        // so a later bake continues from it.
        foreach (bakedGoodsScript bakedGoodsScript2 in items)
        {
            bakedGoodsScript2.GetComponent<bakedGoodsScript>().isBaking = false;
        }
        openSound.Play();
        buzz.Play();
        anim.SetBool("Open", true);
        // Cleared only here, after the door reopens, so StartBaking is accepted again once this
        // bake is over.
        isBaking = false;
        buttons[0].SetActive(true);
        buttons[1].SetActive(false);
        yield break;
    }
}
