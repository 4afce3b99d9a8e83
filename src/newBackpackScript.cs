/*
 * Drives the backpack model and its item selector through a static instance set in Awake. Start
 * fills the HorizontalSelector from progressManager's backpackContents at end of frame. Update
 * slerps the model toward the equip or holster anchor for a 0.5 second window whenever isLerp is
 * set. ButtonSelect takes out the selected item: it activates it at the backpack, force-equips it
 * and resumes the player. It then removes the item from both the stored contents and the selector
 * list, which share indices.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Michsky.UI.ModernUIPack;
using GameManagement;

public class newBackpackScript : MonoBehaviour
{
    public static newBackpackScript instance;

    [SerializeField]
    GameObject backpackEquipPos;
    [SerializeField]
    GameObject backpackHolsterPos;
    [SerializeField]
    public GameObject backpackCanvas;
    public bool backpackMode;
    public bool backpackJumpPrevention;
    public bool isLerp;
    /// <summary>
    /// Counts down the 0.5 second move window and is reset to 0.5 when the window ends, so each
    /// move gets the same time.
    /// </summary>
    float lerpTimer;

    [SerializeField]
    public HorizontalSelector menu;

    [HideInInspector]
    public bool isMoving;
    AudioSource source;
    [SerializeField]
    AudioClip[] cycleSounds;
    [SerializeField]
    AudioClip[] zipSounds;

    void Awake()
    {
        instance = this;
    }

    public void BackpackJumpDelay()
    {
        StartCoroutine(BackpackJumpDelayCoroutine());
    }

    IEnumerator BackpackJumpDelayCoroutine()
    {
        yield return new WaitForEndOfFrame();
        backpackJumpPrevention = false;
    }

    // Start is called before the first frame update
    void Start()
    {
        lerpTimer = 0.5f;
        isLerp = true;

        // The first window runs at Start, so isMoving stays true until it ends.
        isMoving = true;

        source = GetComponentInChildren<AudioSource>();

        GenerateItems();
    }

    IEnumerator ItemGenForBackpackDelay()
    {
        yield return new WaitForEndOfFrame();

        if (progressManager.instance.backpackContents.Count > 0)
        {
            // Item names are added in list order, so selector entry i matches backpackContents[i],
            // which ButtonSelect relies on.
            for (int i = 0; i < progressManager.instance.backpackContents.Count; i++)
            {
                AddItemToSelector(progressManager.instance.backpackContents[i]);


            }
            menu.UpdateUI();
        }
    }


    public void GenerateItems()
    {
        StartCoroutine(ItemGenForBackpackDelay()); 
    }

    public void AddItemToSelector(GameObject item)
    {
        menu.CreateNewItem(item.name);
    }

    public void ZipSound()
    {
        source.clip = zipSounds[Random.Range(0, zipSounds.Length)];
        source.Play();
    }

    public void CycleSound()
    {
        source.clip = cycleSounds[Random.Range(0, cycleSounds.Length)];
        source.Play();
    }

    // Update is called once per frame
    void Update()
    {

        if (isLerp)
        {
            lerpTimer -= Time.deltaTime;
            if (backpackMode)
            {
                // A factor of deltaTime times 14 closes a share of the remaining gap each frame,
                // about 23 percent at 60 fps, so the model eases in but stops moving when the
                // window ends even if it has not arrived.
                this.transform.position = Vector3.Slerp(this.transform.position, backpackEquipPos.transform.position, Time.deltaTime * 14);
                this.transform.rotation = Quaternion.Slerp(this.transform.rotation, backpackEquipPos.transform.rotation, Time.deltaTime * 14);

            }
            if (!backpackMode)
            {
                this.transform.position = Vector3.Slerp(this.transform.position, backpackHolsterPos.transform.position, Time.deltaTime * 14);
                this.transform.rotation = Quaternion.Slerp(this.transform.rotation, backpackHolsterPos.transform.rotation, Time.deltaTime * 14);
            }

            if (lerpTimer <= 0)
            {
                lerpTimer = 0.5f;
                isLerp = false;
                isMoving = false;
            }
        }
    }

    public void ButtonSelect()
    {
        // Works only after the move window has ended and while the player holds fewer than 4
        // inventory items.
        if (!isLerp && newPlayerInteraction.instance.inventory.Count < 4)
        {
            // A count of 1 or less means this take empties the backpack, so the HUD backpack icon
            // fades to alpha 0.2.
            if(progressManager.instance.backpackContents.Count <= 1)
            {
                var playerHUDColor = playerHudScript.instance.backpackTrueIcon.color;
                playerHUDColor.a = 0.2f;
                playerHudScript.instance.backpackTrueIcon.color = playerHUDColor;
            }

            print(menu.index);
            progressManager.instance.backpackContents[menu.index].SetActive(true);
            progressManager.instance.backpackContents[menu.index].transform.position = transform.position;
            newPlayerInteraction.instance.ForceEquip(progressManager.instance.backpackContents[menu.index]);
            GameManagement.UtilityScript.ResumePlayer();
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            // The item is removed from the contents and the selector list at the same index to
            // keep them aligned.
            progressManager.instance.backpackContents.Remove(progressManager.instance.backpackContents[menu.index]);
            newPlayerInteraction.instance.ForceBackpackInteraction();
            menu.itemList.RemoveAt(menu.index);
            // Clamps the index after removal; for example, taking the last of 3 items at index 2
            // leaves 2 items and moves the index to 1, and an empty list gives 0.
            if (menu.index >= menu.itemList.Count)
                menu.index = Mathf.Max(0, menu.itemList.Count - 1);

            CycleSound();
            try
            {
                menu.UpdateUI();
            }
            catch
            {

            }
            newPlayerInteraction.instance.backpackSelection.SetActive(false);
            

        }
    }
}
