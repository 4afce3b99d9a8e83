/*
 * Handles a first-person player's hands: picking up, holding, cycling, throwing and storing items,
 * plus the flashlight, the employee manual and the backpack screen. Each frame, Update reads the
 * active InControl device and, while time is running, advances three short transition timers
 * before anything else. Raycast pickup, throwing and inventory cycling run only when no transition
 * is active. Picked-up objects go into the inventory list, capped at four; the selected one
 * becomes currentItem and is eased toward equipPosition. Throwing or storing removes it and brings
 * out the last remaining entry, and other scripts reach this component through the static instance
 * and the Force methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using InControl;
using UnityEngine.EventSystems;
using RayFire;
using UnityEngine.AI;

public class newPlayerInteraction : MonoBehaviour
{
    /// <summary>
    /// Panel shown while the backpack is open and hidden when it closes; BackpackControl toggles it
    /// together with backpackCanvas.
    /// </summary>
    [SerializeField] public GameObject backpackSelection;
    /// <summary>
    /// Button given focus when the backpack opens, so a gamepad has a selection straight away.
    /// </summary>
    [SerializeField] private GameObject backpackFirstButton;
    /// <summary>
    /// Held items in pickup order. Raycast and ForceEquip refuse to add once it holds four.
    /// ChangeInventory hides every entry and shows only the selected one.
    /// </summary>
    [SerializeField] public List<GameObject> inventory;

    /// <summary>
    /// Position of currentItem in inventory. ChangeInventory's wraparound keeps it in range, and
    /// after a throw or store it is reset to the last entry, or to 0 when the list is empty.
    /// </summary>
    public int itemIndex;

    /// <summary>
    /// The held, visible item, or null with empty hands. CrossHairCheck and BackpackControl branch
    /// on whether it is set.
    /// </summary>
    [SerializeField] public GameObject currentItem;
    /// <summary>
    /// Target transform the held item eases to. On pickup, its parent becomes the held item's
    /// parent, so the item moves with that parent.
    /// </summary>
    [SerializeField] private GameObject equipPosition;
    /// <summary>
    /// Start point for an item brought out of the inventory; the item is snapped here and then
    /// eased to equipPosition.
    /// </summary>
    [SerializeField] private GameObject inventoryPosition;
    [SerializeField] public GameObject backpackCanvas;

    /// <summary>
    /// HUD script found under PlayerCanvas in Start. Each add to inventory is paired with
    /// AddInventory, and each removal with RemoveInventory.
    /// </summary>
    private playerHudScript playerHud;

    /// <summary>
    /// Set in Awake; if more than one instance exists, the last to wake wins.
    /// </summary>
    public static newPlayerInteraction instance;

    /// <summary>
    /// True while a freshly picked-up item is eased into the hand; LerpTimer clears it when
    /// lerpTime runs out. Blocks throwing, rotating, another pickup and the manual and backpack
    /// toggles.
    /// </summary>
    [HideInInspector] public bool isEquipping;
    /// <summary>
    /// True while an item switched in from the inventory is eased from inventoryPosition;
    /// EquippingLerpTimer clears it.
    /// </summary>
    [HideInInspector] public bool isEquipFromInventory;

    /// <summary>
    /// Countdown for isEquipFromInventory. It starts at 0.2 s in Start but is reset to 0.4 s after
    /// each run, so the first switch in a scene is shorter than later ones.
    /// </summary>
    private float equipLerpTimer;
    /// <summary>
    /// Countdown for isEquipping, refilled from lerpTimeMem when it ends or when the manual is
    /// toggled.
    /// </summary>
    private float lerpTime;
    private float lerpTimeMem;

    /// <summary>
    /// Countdown for the manual's move; ManualLerp runs only while it counts down.
    /// </summary>
    private float manualLerpTime;
    private float manualLerpTimeMem;

    /// <summary>
    /// Mirrors progressManager.flashlightOn (1 or 0), which FlashlightMemory reads at Start to
    /// restore the light.
    /// </summary>
    public bool flashlightOn = false;
    private Light flashlight;

    /// <summary>
    /// Active InControl device, read again at the top of each Update so controller checks use the
    /// device last used.
    /// </summary>
    InputDevice id;

    /// <summary>
    /// Start assigns this object's own AudioSource here, replacing whatever was serialized.
    /// </summary>
    [SerializeField]
    private AudioSource grabSource;
    /// <summary>
    /// Grab, rotate, throw and manual sounds, picked with Random.Range(0, 4). Its integer upper
    /// bound is exclusive, so only indices 0 to 3 play and the array needs at least four clips.
    /// </summary>
    [SerializeField]
    private AudioClip[] clips;
    /// <summary>
    /// Played when an item is switched in from the inventory. Any index can be chosen, so the array
    /// must not be empty.
    /// </summary>
    [SerializeField]
    private AudioClip[] itemSwapSounds;
    /// <summary>
    /// Index 0 plays when the light turns on. ForceFlashlightToggle plays index 1 when it turns
    /// off, so two clips are needed.
    /// </summary>
    [SerializeField]
    private AudioClip[] flashLightSounds;
    [SerializeField]
    private AudioSource flashLightSoundSource;

    /// <summary>
    /// Inverted with ~ in both raycasts, so these layers are skipped and every other layer can be
    /// hit.
    /// </summary>
    [SerializeField]
    private LayerMask layersToIgnore;

    /// <summary>
    /// Crosshair images found by name in Start. While hands are empty, CrossHairCheck shows exactly
    /// one of them.
    /// </summary>
    private Image hollowCrosshair;
    private Image fullCrosshair;

    /// <summary>
    /// Set by Crosshair from the raycast hit and cleared when the ray hits nothing. ThrowFood does
    /// nothing while it is true.
    /// </summary>
    public bool isOverAction;
    /// <summary>
    /// True while something lies within 0.7 units ahead; ThrowFood refuses to throw then.
    /// </summary>
    public bool tooClose = false;

    /// <summary>
    /// Character motor whose velocity adds extra forward push to throws.
    /// </summary>
    [SerializeField]
    private KinematicCharacterController.KinematicCharacterMotor motor;

    /// <summary>
    /// True while the employee manual is held open. The player is paused, and raycast, throw and
    /// inventory switching are off.
    /// </summary>
    public bool equipManual;
    /// <summary>
    /// True during the manual's 0.2 s move; it blocks the manual and backpack toggles.
    /// </summary>
    private bool isEquippingManual;

    /// <summary>
    /// Hand and stowed transforms the manual is eased between.
    /// </summary>
    Transform manualEquipPos;
    Transform manualUnequipPos;
    GameObject employeeManual;

    /// <summary>
    /// Manual's script; its usable flag is on only while the manual is open.
    /// </summary>
    private employeeManualScript ems;

    /// <summary>
    /// Played once each time the crosshair switches to the full one; hasTicked stops it repeating
    /// every frame.
    /// </summary>
    [SerializeField] private AudioSource tick;
    private bool hasTicked;

    void Awake()
    {
        // Sets the singleton in Awake, which runs before any Start, so other scripts' Start
        // methods can already use it.
        instance = this;
    }

    /// <summary>
    /// Finds scene objects by name, so each named object must exist when this runs or the following
    /// dereference throws. The equip and flashlight restores come last because they use the
    /// references gathered here.
    /// </summary>
    void Start()
    {
        // Each start value is copied to a Mem field so its countdown can be refilled to 0.2 s.
        lerpTime = 0.2f;
        lerpTimeMem = lerpTime;

        equipLerpTimer = 0.2f;

        manualLerpTime = 0.2f;
        manualLerpTimeMem = manualLerpTime;

        grabSource = GetComponent<AudioSource>();

        hollowCrosshair = GameObject.Find("Hollow Crosshair").GetComponent<Image>();
        fullCrosshair = GameObject.Find("Full Crosshair").GetComponent<Image>();

        manualEquipPos = GameObject.Find("Left Hand Position").transform;
        manualUnequipPos = GameObject.Find("Left Hand Unequip Position").transform;
        employeeManual = GameObject.Find("Employee Manual");
        playerHud = GameObject.Find("PlayerCanvas").GetComponentInChildren<playerHudScript>();
        flashlight = GameObject.Find("Player Flashlight").GetComponent<Light>();
        flashlight.enabled = false;

        ems = GameObject.Find("Employee Manual").GetComponent<employeeManualScript>();

        SceneStartEquip();
        FlashlightMemory();
    }

    /// <summary>
    /// Restores the light from the saved flag. A value of 1 turns it on; any other value keeps the
    /// off state set in Start.
    /// </summary>
    void FlashlightMemory()
    {
        if (progressManager.instance.flashlightOn == 1)
        {
            flashlightOn = true;
            playerHudScript.instance.ToggleFlashlightIcon(true);
            flashlight.enabled = true;
        }
    }

    /// <summary>
    /// Equips inventory[itemIndex] at scene start, so itemIndex must be in range. Only that entry
    /// is activated here. The item starts at inventoryPosition, and setting isEquipFromInventory
    /// makes EquippingLerpTimer ease it to the hand.
    /// </summary>
    void SceneStartEquip()
    {
        if (inventory.Count > 0)
        {
            currentItem = inventory[itemIndex];
            inventory[itemIndex].SetActive(true);
            grabSource.pitch = Random.Range(1.1f, 1.3f);
            grabSource.clip = itemSwapSounds[Random.Range(0, itemSwapSounds.Length)];
            grabSource.Play();
            isEquipFromInventory = true;

            currentItem.transform.position = inventoryPosition.transform.position;
            // Every inventory item, not just the shown one, takes inventoryPosition's rotation.
            foreach (GameObject g in inventory)
            {
                g.transform.rotation = inventoryPosition.transform.rotation;
            }
        }
    }

    /// <summary>
    /// All per-frame work is skipped when timeScale is 0, so pausing freezes the timers and input
    /// alike.
    /// </summary>
    void Update()
    {
        id = InputManager.ActiveDevice;

        if (Time.timeScale > 0)
        {
            // The timers run first, so a transition that ends this frame lets the gated actions
            // below run in the same frame.
            LerpTimer();
            ManualTimer();
            EquippingLerpTimer();

            // Pickup, throw and switching are gated together: none runs while the manual is open
            // or an item is still moving into the hand.
            if (!equipManual && !isEquipFromInventory && !isEquipping)
            {
                Raycast();
                ThrowFood();
                ChangeInventory();

            }

            RotateHeldItem();
            ItemTooCloseToThrow();
            FlashlightControl();
            EquipManual();
            CrossHairCheck();
            BackpackControl();

        }



    }

    /// <summary>
    /// Runs on the backpack key or controller Action2. With empty hands it opens or closes the
    /// backpack screen; with an item held it stores that item. Nothing happens without the backpack
    /// (hasBackpack == 1) or during any equip or manual move.
    /// </summary>
    void BackpackControl()
    {
        if (inputManager.instance.GetKeyDown(KeybindingActions.Backpack) || id.Action2.WasPressed)
        {
            if (progressManager.instance.hasBackpack == 1 && !isEquipping && !isEquippingManual && !isEquipFromInventory)
            {
                if (!currentItem)
                {
                    // Opening needs a non-empty backpack and no backpack move in progress. If any
                    // of the three checks fails, the popup in the else branch is shown.
                    if (!newBackpackScript.instance.isMoving && progressManager.instance.backpackContents.Count > 0 && 
                        !newBackpackScript.instance.isLerp)
                    {
                        newBackpackScript.instance.ZipSound();
                        // Toggled first, so the two if blocks below read the new mode and only one
                        // of them runs.
                        newBackpackScript.instance.backpackMode = !newBackpackScript.instance.backpackMode;

                        if (newBackpackScript.instance.backpackMode)
                        {
                            backpackCanvas.SetActive(true);
                            newBackpackScript.instance.isLerp = true;
                            newBackpackScript.instance.isMoving = true;
                            GameManagement.UtilityScript.PausePlayer();
                            Cursor.lockState = CursorLockMode.None;
                            Cursor.visible = true;
                            backpackSelection.SetActive(true);

                            // Clearing the selection before setting it makes the EventSystem
                            // select the first button afresh.
                            EventSystem.current.SetSelectedGameObject(null);
                            EventSystem.current.SetSelectedGameObject(backpackFirstButton);
                            // Raised on open, and cleared by BackpackJumpPreventionDelay 0.35 s
                            // after closing.
                            newBackpackScript.instance.backpackJumpPrevention = true;
                        }

                        if (!newBackpackScript.instance.backpackMode)
                        {
                            backpackCanvas.SetActive(false);
                            newBackpackScript.instance.isLerp = true;
                            newBackpackScript.instance.isMoving = true;
                            GameManagement.UtilityScript.ResumePlayer();
                            Cursor.lockState = CursorLockMode.Locked;
                            Cursor.visible = false;
                            EventSystem.current.SetSelectedGameObject(null);
                            backpackSelection.SetActive(false);
                            StartCoroutine(BackpackJumpPreventionDelay());
                        }

                        // If the manual was open, it is closed through ForceManualInteraction,
                        // which locks the cursor. The lines after that call unlock the cursor and
                        // pause the player again.
                        if (equipManual)
                        {
                            ForceManualInteraction();
                            Cursor.lockState = CursorLockMode.None;
                            Cursor.visible = true;
                            GameManagement.UtilityScript.PausePlayer();
                        }
                    }
                    else
                    {
                        // Popup text is chosen by progressManager.language; a language not listed
                        // shows nothing.
                        switch (progressManager.instance.language)
                        {
                            case "English":
                                GameManagement.UtilityScript.ContextPopup("Backpack Management", "Place items in your backpack first");
                                break;
                            case "Spanish":
                                GameManagement.UtilityScript.ContextPopup("Gestión de la mochila", "Mete antes algunos objetos.");
                                break;
                            case "Portuguese":
                                GameManagement.UtilityScript.ContextPopup("Gerenciamento de mochila", "Coloque itens na sua mochila primeiro!");
                                break;
                            case "Russian":
                                GameManagement.UtilityScript.ContextPopup("Вместительность рюкзака", "Сначала положите в рюкзак предметы!");
                                break;
                            case "French":
                                GameManagement.UtilityScript.ContextPopup("Gestion du sac à dos", "Commence par placer des objets dans ton sac à dos");
                                break;
                            case "Turkish":
                                GameManagement.UtilityScript.ContextPopup("Sırt Çantası Yönetimi", "İlk önce, sırt çantana nesneler yerleştir!");
                                break;
                            case "Simplified Chinese":
                                GameManagement.UtilityScript.ContextPopup("背包管理", "先在背包里放点东西！");
                                break;
                            case "Traditional Chinese":
                                GameManagement.UtilityScript.ContextPopup("背包管理", "先在你背包中放些東西！");
                                break;
                            case "Korean":
                                GameManagement.UtilityScript.ContextPopup("가방 관리", "우선 가방에 아이템을 넣으세요!");
                                break;
                            case "Japanese":
                                GameManagement.UtilityScript.ContextPopup("バックパック管理", "荷物を先に入れてください");
                                break;
                            case "Italian":
                                GameManagement.UtilityScript.ContextPopup("Gestione zaino", "Prima metti degli oggetti nello zaino!");
                                break;
                            case "German":
                                GameManagement.UtilityScript.ContextPopup("Rucksackverwaltung", "Lege zuerst ein paar Sachen in deinen Rucksack!");
                                break;
                            case "Polish":
                                GameManagement.UtilityScript.ContextPopup("Zarządzanie plecakiem", "Najpierw włóż przedmioty do plecaka!");
                                break;
                        }
                    }
                }
                else
                {
                    // Eight stored items is the cap; at eight or more, only the popup is shown.
                    if (progressManager.instance.backpackContents.Count >= 8)
                    {
                        switch (progressManager.instance.language)
                        {
                            case "English":
                                GameManagement.UtilityScript.ContextPopup("Backpack Management", "Your Backpack is full! Take some items out first");
                                break;
                            case "Spanish":
                                GameManagement.UtilityScript.ContextPopup("Backpack Management", "Your Backpack is full! Take some items out first");
                                break;
                            case "Portuguese":
                                GameManagement.UtilityScript.ContextPopup("Backpack Management", "Your Backpack is full! Take some items out first");
                                break;
                            case "Russian":
                                GameManagement.UtilityScript.ContextPopup("Backpack Management", "Your Backpack is full! Take some items out first");
                                break;
                            case "French":
                                GameManagement.UtilityScript.ContextPopup("Backpack Management", "Your Backpack is full! Take some items out first");
                                break;
                            case "Turkish":
                                GameManagement.UtilityScript.ContextPopup("Backpack Management", "Your Backpack is full! Take some items out first");
                                break;
                            case "Simplified Chinese":
                                GameManagement.UtilityScript.ContextPopup("Backpack Management", "Your Backpack is full! Take some items out first");
                                break;
                            case "Traditional Chinese":
                                GameManagement.UtilityScript.ContextPopup("Backpack Management", "Your Backpack is full! Take some items out first");
                                break;
                            case "Korean":
                                GameManagement.UtilityScript.ContextPopup("Backpack Management", "Your Backpack is full! Take some items out first");
                                break;
                            case "Japanese":
                                GameManagement.UtilityScript.ContextPopup("Backpack Management", "Your Backpack is full! Take some items out first");
                                break;
                            case "Italian":
                                GameManagement.UtilityScript.ContextPopup("Backpack Management", "Your Backpack is full! Take some items out first");
                                break;
                            case "German":
                                GameManagement.UtilityScript.ContextPopup("Backpack Management", "Your Backpack is full! Take some items out first");
                                break;
                            case "Polish":
                                GameManagement.UtilityScript.ContextPopup("Backpack Management", "Your Backpack is full! Take some items out first");
                                break;
                        }
                    }

                    if(progressManager.instance.backpackContents.Count < 8)
                    {
                        if (!equipManual && !isEquipFromInventory && !isEquipping)
                        {
                            // Items carrying a burgerBombScript are refused with a popup.
                            if (!currentItem.transform.GetComponent<burgerBombScript>())
                            {
                                // The backpack HUD icon is made fully opaque.
                                Color temp = playerHudScript.instance.backpackTrueIcon.color;
                                temp.a = 1f;
                                playerHudScript.instance.backpackTrueIcon.color = temp;

                                // Instantiate appends "(Clone)" to copies; the suffix is removed
                                // before the item is handed to the selector.
                                string tempName = currentItem.name.Replace("(Clone)", "");
                                currentItem.name = tempName;

                                newBackpackScript.instance.ZipSound();
                                newBackpackScript.instance.AddItemToSelector(currentItem);

                                // Kept because UseItem replaces currentItem with the next
                                // inventory entry or null.
                                GameObject t = currentItem;



                                // Detaches the item, drops it from the inventory and brings out
                                // the next one.
                                UseItem();

                                progressManager.instance.backpackContents.Add(t);

                                // Parented to the progress manager's object and hidden, so the
                                // stored object stays there rather than in the player's hand.
                                t.transform.parent = progressManager.instance.transform;
                                t.SetActive(false);

                                newBackpackScript.instance.menu.UpdateUI();
                            }
                            else
                            {
                                switch (progressManager.instance.language)
                                {
                                    case "English":
                                        GameManagement.UtilityScript.ContextPopup("Burger Bomb", "This item is too dangerous to store in the backpack!");
                                        break;
                                    case "Spanish":
                                        GameManagement.UtilityScript.ContextPopup("Bomburguesas", "Esto es demasiado peligroso para guardarlo en la mochila.");
                                        break;
                                    case "Portuguese":
                                        GameManagement.UtilityScript.ContextPopup("Bomba de hambúrguer", "Este item é perigoso demais para ser guardado na mochila");
                                        break;
                                    case "Russian":
                                        GameManagement.UtilityScript.ContextPopup("Бургерная бомба", "Этот предмет слишком опасен для хранения в рюкзаке.");
                                        break;
                                    case "French":
                                        GameManagement.UtilityScript.ContextPopup("Bombe burger", "Cet objet est trop dangereux pour le mettre dans ton sac à dos");
                                        break;
                                    case "Turkish":
                                        GameManagement.UtilityScript.ContextPopup("Burger Bombası", "Bu nesne, sırt çantasında saklanmak için fazla tehlikeli");
                                        break;
                                    case "Simplified Chinese":
                                        GameManagement.UtilityScript.ContextPopup("汉堡炸弹", "该物品太过危险，无法放在背包里");
                                        break;
                                    case "Traditional Chinese":
                                        GameManagement.UtilityScript.ContextPopup("漢堡炸彈", "這個物品放進背包裡太危險");
                                        break;
                                    case "Korean":
                                        GameManagement.UtilityScript.ContextPopup("버거 폭탄", "가방에 보관하기에는 너무 위험합니다.");
                                        break;
                                    case "Japanese":
                                        GameManagement.UtilityScript.ContextPopup("バーガーボム", "このアイテムは危険すぎてバックパックには入りません");
                                        break;
                                    case "Italian":
                                        GameManagement.UtilityScript.ContextPopup("Bomba Burger", "Quest'oggetto è troppo pericoloso per essere riposto nello zaino");
                                        break;
                                    case "German":
                                        GameManagement.UtilityScript.ContextPopup("Burger-Bombe", "Etwas so Gefährliches packst du besser nicht in deinen Rucksack.");
                                        break;
                                    case "Polish":
                                        GameManagement.UtilityScript.ContextPopup("Burgerowa bomba", "Ten przedmiot jest zbyt niebezpieczny, żeby można go było trzymać w plecaku.");
                                        break;
                                }
                            }

                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears the jump-prevention flag 0.35 s after the backpack closes. WaitForSeconds uses scaled
    /// time, so the delay does not advance while timeScale is 0.
    /// </summary>
    IEnumerator BackpackJumpPreventionDelay()
    {
        yield return new WaitForSeconds(0.35f);
        newBackpackScript.instance.backpackJumpPrevention = false;
    }

    /// <summary>
    /// Toggles the backpack screen for other scripts, without the checks in BackpackControl. It
    /// leaves backpackSelection and button focus alone, and on close it hides newBackpackScript's
    /// canvas rather than backpackCanvas.
    /// </summary>
    public void ForceBackpackInteraction()
    {
        newBackpackScript.instance.backpackMode = !newBackpackScript.instance.backpackMode;

        if (newBackpackScript.instance.backpackMode)
        {
            newBackpackScript.instance.isLerp = true;
            newBackpackScript.instance.isMoving = true;
            GameManagement.UtilityScript.PausePlayer();
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }

        if (!newBackpackScript.instance.backpackMode)
        {
            newBackpackScript.instance.isLerp = true;
            newBackpackScript.instance.isMoving = true;
            GameManagement.UtilityScript.ResumePlayer();
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            newBackpackScript.instance.backpackCanvas.SetActive(false);
        }
    }

    /// <summary>
    /// The manual key or controller Action4 toggles the employee manual, unless a recording is
    /// playing or an equip move is running. Opening turns the flashlight off, pauses the player,
    /// frees the cursor and focuses the manual's first button; closing reverses this. If the
    /// backpack is open, it is closed, and then the cursor is freed and the player paused again.
    /// </summary>
    public void EquipManual()
    {

        if (inputManager.instance.GetKeyDown(KeybindingActions.Manual) || id.Action4.WasPressed)
        {
            if (!playerHudScript.instance.isPlayingRecording && !isEquippingManual && !isEquipping)
            {
                // Toggled first, so the two if blocks below see the new state.
                equipManual = !equipManual;
                employeeManualScript.instance.GotoPage(0);

                // ForceFlashlightToggle flips the light, so when it is on, this turns it off.
                if (flashlightOn)
                {
                    ForceFlashlightToggle();
                }
                
                if(currentItem != null)
                {
                    ThrowFood();
                }

                statsPageScript.instance.RefreshStats();

                // Starts ManualTimer, which moves the manual toward the hand or away for 0.2 s.
                isEquippingManual = true;
                grabSource.pitch = Random.Range(1.1f, 1.3f);
                grabSource.clip = clips[Random.Range(0, 4)];
                grabSource.Play();

                if (equipManual)
                {
                    ems.usable = true;
                    GameManagement.UtilityScript.PausePlayer();
                    Cursor.lockState = CursorLockMode.None;
                    Cursor.visible = true;
                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(employeeManualScript.instance.firstButton);
                }

                if (!equipManual)
                {
                    ems.usable = false;
                    GameManagement.UtilityScript.ResumePlayer();
                    Cursor.lockState = CursorLockMode.Locked;
                    Cursor.visible = false;
                    EventSystem.current.SetSelectedGameObject(null);
                }

                // Refills the pickup countdown to its 0.2 s start.
                lerpTime = lerpTimeMem;

                if (newBackpackScript.instance.backpackMode)
                {
                    ForceBackpackInteraction();
                    Cursor.lockState = CursorLockMode.None;
                    Cursor.visible = true;
                    GameManagement.UtilityScript.PausePlayer();
                }

                // Page text is refreshed last, after the jump to page 0 above.
                employeeManualScript.instance.LanguageRefreshPages();
            }
        }
    }

    /// <summary>
    /// Toggles the manual without reading input or checking EquipManual's guards. Unlike
    /// EquipManual, it ends by locking and hiding the cursor in both directions. A caller that
    /// needs a free cursor must unlock it afterwards, as BackpackControl does.
    /// </summary>
    public void ForceManualInteraction()
    {
        equipManual = !equipManual;

        if (currentItem != null)
        {
            ThrowFood();
        }

        isEquippingManual = true;
        employeeManualScript.instance.GotoPage(0);
        grabSource.pitch = Random.Range(1.1f, 1.3f);
        grabSource.clip = clips[Random.Range(0, 4)];
        grabSource.Play();

        if (equipManual)
        {
            ems.usable = true;
            GameManagement.UtilityScript.PausePlayer();
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(employeeManualScript.instance.firstButton);
        }


        if (!equipManual)
        {
            ems.usable = false;
            GameManagement.UtilityScript.ResumePlayer();
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            EventSystem.current.SetSelectedGameObject(null);
        }

        lerpTime = lerpTimeMem;

        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    /// <summary>
    /// The flashlight key or a right stick click flips the light, unless the manual is open. The
    /// HUD icon goes to alpha 1 when on and 0.25 when off, and the saved flag follows as 1 or 0.
    /// Both directions play flashLightSounds[0] through flashLightSoundSource.
    /// </summary>
    void FlashlightControl()
    {
        if (inputManager.instance.GetKeyDown(KeybindingActions.flashlight) || id.RightStickButton.WasPressed)
        {
            if (!equipManual)
            {
                flashlightOn = !flashlightOn;

                if (flashlightOn)
                {
                    flashlight.enabled = true;
                    Color temp = playerHudScript.instance.flashlightIcon.color;
                    temp.a = 1f;
                    playerHudScript.instance.flashlightIcon.color = temp;
                    progressManager.instance.flashlightOn = 1;
                    flashLightSoundSource.clip = flashLightSounds[0];
                    flashLightSoundSource.Play();
                }

                if (!flashlightOn)
                {
                    flashlight.enabled = false;
                    Color temp = playerHudScript.instance.flashlightIcon.color;
                    temp.a = 0.25f;
                    playerHudScript.instance.flashlightIcon.color = temp;
                    progressManager.instance.flashlightOn = 0;
                    flashLightSoundSource.clip = flashLightSounds[0];
                    flashLightSoundSource.Play();
                }
            }

        }
    }

    /// <summary>
    /// Flips the light with no input or manual check. Sound comes from PlayClipAtPoint at half
    /// volume, using index 0 for on and 1 for off, instead of flashLightSoundSource.
    /// </summary>
    public void ForceFlashlightToggle()
    {
        flashlightOn = !flashlightOn;

        if (flashlightOn)
        {
            flashlight.enabled = true;
            Color temp = playerHudScript.instance.flashlightIcon.color;
            temp.a = 1f;
            playerHudScript.instance.flashlightIcon.color = temp;
            progressManager.instance.flashlightOn = 1;
            AudioSource.PlayClipAtPoint(flashLightSounds[0], transform.position, 0.5f);
        }

        if (!flashlightOn)
        {
            flashlight.enabled = false;
            Color temp = playerHudScript.instance.flashlightIcon.color;
            temp.a = 0.25f;
            playerHudScript.instance.flashlightIcon.color = temp;
            progressManager.instance.flashlightOn = 0;
            AudioSource.PlayClipAtPoint(flashLightSounds[1], transform.position, 0.5f);
        }
    }

    /// <summary>
    /// The rotate key or Action3 turns the held item 90 degrees about its own up axis, so four
    /// presses bring it back to where it started. Rotation is blocked during a pickup move.
    /// </summary>
    void RotateHeldItem()
    {
        if(currentItem != null)
        {
            if (inputManager.instance.GetKeyDown(KeybindingActions.Rotate) || id.Action3.WasPressed)
            {
                if (!isEquipping)
                {
                    currentItem.transform.Rotate(0, 90, 0);

                    grabSource.pitch = Random.Range(1.1f, 1.3f);
                    grabSource.clip = clips[Random.Range(0, 4)];
                    grabSource.Play();
                }

            }
        }
    }

    /// <summary>
    /// While isEquipping is set, eases currentItem toward equipPosition each frame for lerpTime
    /// seconds, then refills the countdown and clears the flag. With the 0.2 s start, about 12
    /// frames run at 60 fps.
    /// </summary>
    void LerpTimer()
    {
        if (isEquipping)
        {
            lerpTime -= Time.deltaTime;
            ItemLerp(currentItem);

            if (lerpTime <= 0)
            {
                lerpTime = lerpTimeMem;
                isEquipping = false;
            }
        }
    }
    /// <summary>
    /// Same pattern for isEquipFromInventory, but InventoryLerp moves position only, so the item
    /// keeps its rotation.
    /// </summary>
    void EquippingLerpTimer()
    {
        if (isEquipFromInventory)
        {
            equipLerpTimer -= Time.deltaTime;
            InventoryLerp();

            if (equipLerpTimer <= 0)
            {
                equipLerpTimer = 0.4f;
                isEquipFromInventory = false;
            }
        }
    }

    /// <summary>
    /// Same pattern for the manual; ManualLerp picks its target from equipManual.
    /// </summary>
    void ManualTimer()
    {
        if (isEquippingManual)
        {
            manualLerpTime -= Time.deltaTime;
            ManualLerp();

            if (manualLerpTime <= 0)
            {
                manualLerpTime = manualLerpTimeMem;
                isEquippingManual = false;
            }
        }
    }

    /// <summary>
    /// The scroll wheel or DPad steps through the inventory with wraparound: it hides all entries,
    /// shows the new one at inventoryPosition and starts the ease to the hand. Example with three
    /// items: from index 2, scrolling up gives 0; from index 0, scrolling down gives 2.
    /// </summary>
    void ChangeInventory()
    {
        if (!isEquipFromInventory && inventory.Count > 0)
        {
            // With one item, either direction reselects index 0 and replays the switch.
            if(Input.GetAxis("Mouse ScrollWheel") > 0f || id.DPadRight.WasPressed )
            {
                if (itemIndex < inventory.Count - 1)
                {
                    itemIndex++;
                }
                else
                {
                    itemIndex = 0;
                }

                foreach (GameObject g in inventory)
                {
                    g.SetActive(false);
                }

                currentItem = inventory[itemIndex];
                inventory[itemIndex].SetActive(true);
                grabSource.pitch = Random.Range(1.1f, 1.3f);
                grabSource.clip = itemSwapSounds[Random.Range(0, itemSwapSounds.Length)];
                grabSource.Play();
                isEquipFromInventory = true;

                currentItem.transform.position = inventoryPosition.transform.position;

            } 
            else if(Input.GetAxis("Mouse ScrollWheel") < 0f || id.DPadLeft.WasPressed)
            {
                if (itemIndex > 0)
                {
                    itemIndex--;
                }
                else
                {
                    itemIndex = inventory.Count - 1;
                }

                foreach (GameObject g in inventory)
                {
                    g.SetActive(false);
                }

                currentItem = inventory[itemIndex];
                inventory[itemIndex].SetActive(true);
                grabSource.pitch = Random.Range(1.1f, 1.3f);
                grabSource.clip = itemSwapSounds[Random.Range(0, itemSwapSounds.Length)];
                grabSource.Play();
                isEquipFromInventory = true;

                currentItem.transform.position = inventoryPosition.transform.position;
            }

            // Key 1 jumps to the first entry and hides only the entry that was selected before.
            if(Input.GetKeyDown(KeyCode.Alpha1) && inventory.Count > 0)
            {
                inventory[itemIndex].SetActive(false);
                itemIndex = 0;
                currentItem = inventory[itemIndex];
                inventory[itemIndex].SetActive(true);
                grabSource.pitch = Random.Range(1.1f, 1.3f);
                grabSource.clip = itemSwapSounds[Random.Range(0, itemSwapSounds.Length)];
                grabSource.Play();
                isEquipFromInventory = true;

                currentItem.transform.position = inventoryPosition.transform.position;
            }
        }

    }

    /// <summary>
    /// Throws the held item when the throw key is pressed or the right trigger is released. Nothing
    /// happens while pointing at an action target, during any equip move, or with something within
    /// 0.7 units ahead. The item is released to physics, relayered, switched off through IUsable,
    /// removed from the inventory and retagged, and then the last remaining item is brought out.
    /// </summary>
    public void ThrowFood()
    {
        if (!isOverAction)
        {
            if(currentItem != null)
            {
                if (inputManager.instance.GetKeyDown(KeybindingActions.Throw) || id.RightTrigger.WasReleased)
                {
                    if (!isEquipping && !tooClose && !isEquipFromInventory)
                    {
                        Cursor.lockState = CursorLockMode.Locked;
                        Cursor.visible = false;

                        // Unparented first so the item no longer follows the hand.
                        currentItem.transform.parent = null;

                        Rigidbody rb = currentItem.GetComponent<Rigidbody>();
                        rb.isKinematic = false;
                        rb.useGravity = true;

                        // The base push is 325 forward, 25 left and 25 up, along this object's
                        // axes. The second force grows with squared speed: at 3 units/s,
                        // sqrMagnitude is 9, which adds 36 forward.
                        rb.AddForce(transform.forward * 325f + -transform.right * 25 + transform.up * 25);
                        rb.AddForce(transform.forward * motor.Velocity.sqrMagnitude * 4);

                        grabSource.pitch = Random.Range(1.1f, 1.3f);
                        grabSource.clip = clips[Random.Range(0, 4)];
                        grabSource.Play();

                        // Food-tagged items go to layer 31 and all others to 28.
                        // GetComponentsInChildren includes the root, so the loop sets every object
                        // in the hierarchy.
                        if (currentItem.transform.tag == "Sandwich Topping" || currentItem.transform.tag == "Meat" || currentItem.transform.tag == "Finished Food Item")
                        {
                            currentItem.layer = 31;

                            foreach (Transform child in currentItem.GetComponentsInChildren<Transform>())
                            {
                                child.gameObject.layer = 31;
                            }
                        }
                        else
                        {
                            currentItem.layer = 28;

                            foreach (Transform child in currentItem.GetComponentsInChildren<Transform>())
                            {
                                child.gameObject.layer = 28;
                            }
                        }

                        // An IUsable item is switched off and told it was thrown. Its BoxCollider,
                        // which was turned off on pickup, is turned back on, so such items must
                        // have one.
                        IUsable u = currentItem.GetComponent<IUsable>();

                        if (u != null)
                        {
                            u.usable = false;
                            u.OnThrow();
                            currentItem.transform.GetComponent<BoxCollider>().enabled = true;
                        }

                        // In the Apartment scene a thrown item is registered with the savable item
                        // manager, except an armed burger bomb, which is about to explode.
                        if (SceneManager.GetActiveScene().name == "Apartment")
                        {
                            // Any exception from the manager calls is swallowed, so the throw
                            // carries on.
                            try
                            {
                                burgerBombScript b = currentItem.GetComponent<burgerBombScript>();

                                if (b != null)
                                {
                                    if (!b.armed)
                                    {
                                        newSavableItemManagerScript.instance.AddItemToManager(currentItem);
                                    }
                                }
                                else
                                {
                                    newSavableItemManagerScript.instance.AddItemToManager(currentItem);
                                }

                            }
                            catch { }
                        }

                        // Removed before the retag and reselection below; RemoveInventory keeps
                        // the HUD count in step.
                        inventory.Remove(currentItem);
                        playerHud.RemoveInventory();

                        // The pickup tag Inventory is turned back into a usable tag: burgers
                        // become Meat, the five named toppings become Sandwich Topping, and
                        // anything else becomes Equippable. Items with any other tag keep it.
                        if (currentItem.transform.tag == "Inventory")
                        {
                            if (currentItem.transform.GetComponent<cook_BurgerScript>())
                            {
                                currentItem.transform.tag = "Meat";
                            }
                            else if (currentItem.transform.name == "Lettuce" || currentItem.transform.name == "Tomato" || currentItem.transform.name == "Pickle" ||
                            currentItem.transform.name == "Onion" || currentItem.transform.name == "Cheese")
                            {
                                currentItem.transform.tag = "Sandwich Topping";
                            }
                            else
                            {
                                currentItem.transform.tag = "Equippable";
                            }
                        }



                        // RayfireRigid is reset and set up again now that the item is a free
                        // physics body.
                        RayfireRigid ray = currentItem.GetComponent<RayfireRigid>();
                        if (ray != null)
                        {
                            ray.initialized = false;
                            ray.Initialize();
                        }

                        // The last inventory entry is brought out, not the neighbour of the thrown
                        // item. Example: throwing index 0 of three leaves two items, and index 1
                        // is shown.
                        if (inventory.Count > 0)
                        {
                            itemIndex = inventory.Count - 1;
                            inventory[itemIndex].SetActive(true);
                            currentItem = inventory[itemIndex];
                            currentItem.transform.position = inventoryPosition.transform.position;
                            isEquipFromInventory = true;
                        }
                        else
                        {
                            itemIndex = 0;
                            currentItem = null;
                        }
                    }
                }
            }

        }

    }

    /// <summary>
    /// Throws for other scripts, without input, the throw guards or the isOverAction check.
    /// currentItem must be set. It does not register the item with the savable manager, and an
    /// Inventory tag always becomes Equippable.
    /// </summary>
    public void ForceThrow()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

        currentItem.transform.parent = null;

        Rigidbody rb = currentItem.GetComponent<Rigidbody>();
        rb.isKinematic = false;
        rb.useGravity = true;

        rb.AddForce(transform.forward * 325f + -transform.right * 25 + transform.up * 25);
        rb.AddForce(transform.forward * motor.Velocity.sqrMagnitude * 4);

        grabSource.pitch = Random.Range(1.1f, 1.3f);
        grabSource.clip = clips[Random.Range(0, 4)];
        grabSource.Play();

        if (currentItem.transform.tag == "Sandwich Topping" || currentItem.transform.tag == "Meat" || currentItem.transform.tag == "Finished Food Item")
        {
            currentItem.layer = 31;

            foreach (Transform child in currentItem.GetComponentsInChildren<Transform>())
            {
                child.gameObject.layer = 31;
            }
        }
        else
        {
            currentItem.layer = 28;

            foreach (Transform child in currentItem.GetComponentsInChildren<Transform>())
            {
                child.gameObject.layer = 28;
            }
        }

        IUsable u = currentItem.GetComponent<IUsable>();

        if (u != null)
        {
            u.usable = false;
            u.OnThrow();
            currentItem.transform.GetComponent<BoxCollider>().enabled = true;
        }

        inventory.Remove(currentItem);
        playerHud.RemoveInventory();

        if (currentItem.transform.tag == "Inventory")
        {
            currentItem.transform.tag = "Equippable";
        }

        RayfireRigid ray = currentItem.GetComponent<RayfireRigid>();
        if (ray != null)
        {
            ray.initialized = false;
            ray.Initialize();
        }

        if (inventory.Count > 0)
        {
            itemIndex = inventory.Count - 1;
            inventory[itemIndex].SetActive(true);
            currentItem = inventory[itemIndex];
            currentItem.transform.position = inventoryPosition.transform.position;
            isEquipFromInventory = true;
        }
        else
        {
            itemIndex = 0;
            currentItem = null;
        }
    }

    /// <summary>
    /// Takes the held item out of the hand without throwing: it is unparented, removed from the
    /// inventory, retagged and set to layer 28. Its Rigidbody is left as it was and it stays
    /// active. The caller decides what becomes of it, as BackpackControl does by hiding it.
    /// </summary>
    public void UseItem()
    {
        currentItem.transform.parent = null;

        inventory.Remove(currentItem);
        playerHud.RemoveInventory();

        if (currentItem.transform.tag == "Inventory")
        {
            currentItem.transform.tag = "Equippable";
        }


        currentItem.transform.gameObject.layer = 28;

        // Walks two levels of the hierarchy, relayering children and grandchildren only.
        foreach (Transform child in currentItem.transform)
        {
            foreach (Transform littleChild in child)
            {
                littleChild.gameObject.layer = 28;
            }

            child.gameObject.layer = 28;
        }

        // Same reselection as after a throw: the last entry, or null with index 0.
        if (inventory.Count > 0)
        {
            itemIndex = inventory.Count - 1;
            inventory[itemIndex].SetActive(true);
            currentItem = inventory[itemIndex];
            currentItem.transform.position = inventoryPosition.transform.position;
            isEquipFromInventory = true;
        }
        else
        {
            itemIndex = 0;
            currentItem = null;
        }
    }

    /// <summary>
    /// Casts 2.2 units ahead each frame, skipping layersToIgnore, unless the backpack canvas is
    /// showing. A hit updates isOverAction. On interact input, an Equippable is picked up, a
    /// food-type tag is picked up or spawned, and then the hit object's IInteractive runs.
    /// </summary>
    void Raycast()
    {
        if (backpackCanvas.activeSelf) { return; }

        if (Physics.Raycast(transform.position, transform.forward, out RaycastHit hit, 2.2f, ~layersToIgnore))
        {
            Crosshair(hit);

            // Interact key, or the right bumper on release.
            if (inputManager.instance.GetKeyDown(KeybindingActions.Interact) || id.RightBumper.WasReleased)
            {
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;

                // After pickup the tag becomes Inventory, so the food check below cannot also
                // match this object.
                if (hit.collider.transform.tag == "Equippable" && !isEquipping && !isEquipFromInventory)
                {
                    // Four is the inventory cap here, in the food branch and in ForceEquip.
                    if (inventory.Count < 4)
                    {
                        Scene currentScene = SceneManager.GetActiveScene();

                        // In the Apartment scene the manager is told to drop the item from its
                        // saved set. The call passes the hit item, and errors are swallowed.
                        if (currentScene.name == "Apartment")
                        {
                            try
                            {
                                newSavableItemManagerScript.instance.RemoveItemFromManager(hit.transform.gameObject);
                            }
                            catch { }
                        }

                        // A NavMeshAgent on the picked-up object is turned off.
                        NavMeshAgent n = hit.transform.GetComponent<NavMeshAgent>();

                        if(n)
                        {
                            n.enabled = false;
                        }

                        // The shown item is hidden and itemIndex is set to the current count,
                        // which is the index the new item takes after Add. Example: with two
                        // items, itemIndex becomes 2 and the new item lands at inventory[2].
                        if (inventory.Count > 0)
                        {
                            currentItem.SetActive(false);
                            currentItem = null;
                            itemIndex = inventory.Count;
                        }

                        hit.collider.transform.tag = "Inventory";
                        inventory.Add(hit.transform.gameObject);

                        playerHud.AddInventory();

                        isEquipping = true;
                        currentItem = hit.transform.gameObject;
                        // Parented to equipPosition's parent so it moves with it; LerpTimer then
                        // eases it onto equipPosition.
                        currentItem.transform.parent = equipPosition.transform.parent;
                        // Held items and all their children go to layer 29.
                        currentItem.layer = 29;

                        foreach (Transform child in currentItem.GetComponentsInChildren<Transform>())
                        {
                            child.gameObject.layer = 29;
                        }

                        // Kinematic and without gravity, so physics does not move the item while
                        // it is held.
                        Rigidbody rb = currentItem.GetComponent<Rigidbody>();
                        rb.isKinematic = true;
                        rb.useGravity = false;

                        grabSource.pitch = Random.Range(1.1f, 1.3f);
                        grabSource.clip = clips[Random.Range(0, 4)];
                        grabSource.Play();

                        // IUsable items are enabled and get OnEquip, and their BoxCollider is
                        // turned off while they are held.
                        IUsable u = hit.collider.transform.GetComponent<IUsable>();

                        if (u != null)
                        {
                            u.usable = true;
                            u.OnEquip();
                            hit.transform.GetComponent<BoxCollider>().enabled = false;
                        }

                    }
                    else
                    {
                        switch (progressManager.instance.language)
                        {
                            case "English":
                                GameManagement.UtilityScript.ContextPopup("Inventory", "You have too many items!");
                                break;
                            case "Spanish":
                                GameManagement.UtilityScript.ContextPopup("Inventario", "Tienes demasiados objetos.");
                                break;
                            case "Portuguese":
                                GameManagement.UtilityScript.ContextPopup("Inventário", "Você tem muitos itens");
                                break;
                            case "Russian":
                                GameManagement.UtilityScript.ContextPopup("Инвентарь", "У вас слишком много предметов.");
                                break;
                            case "French":
                                GameManagement.UtilityScript.ContextPopup("Inventaire", "Tu as trop d'objets en ta possession");
                                break;
                            case "Turkish":
                                GameManagement.UtilityScript.ContextPopup("Stok", "Çok fazla nesneye sahipsin");
                                break;
                            case "Simplified Chinese":
                                GameManagement.UtilityScript.ContextPopup("物品栏", "身上东西太多了");
                                break;
                            case "Traditional Chinese":
                                GameManagement.UtilityScript.ContextPopup("庫存", "你的東西太多");
                                break;
                            case "Korean":
                                GameManagement.UtilityScript.ContextPopup("소지품", "아이템이 너무 많습니다.");
                                break;
                            case "Japanese":
                                GameManagement.UtilityScript.ContextPopup("所持品", "アイテムがいっぱいです");
                                break;
                            case "Italian":
                                GameManagement.UtilityScript.ContextPopup("Inventario", "Hai troppi oggetti");
                                break;
                            case "German":
                                GameManagement.UtilityScript.ContextPopup("Inventar", "Du trägst zu viele Gegenstände mit dir herum.");
                                break;
                            case "Polish":
                                GameManagement.UtilityScript.ContextPopup("Ekwipunek", "Masz za dużo przedmiotów.");
                                break;
                        }
                    }
                }

                // Food-type tags: FoodSource and Hot Tray spawn a new item, and the other tags are
                // picked up directly.
                if (hit.transform.tag == "FoodSource" || hit.transform.tag == "Hot Tray" || hit.transform.tag == "Sandwich Topping" ||
                    hit.transform.tag == "Meat" || hit.transform.tag == "Finished Food Item" || hit.transform.tag == "Crafted Item")
                {
                    if (!isEquipping && !isEquipFromInventory)
                    {
                        if (inventory.Count < 4)
                        {

                            // An ES3AutoSave component on the hit object is destroyed. For a
                            // FoodSource or Hot Tray, that is the source, not the spawned item.
                            ES3AutoSave auto = hit.transform.GetComponent<ES3AutoSave>();

                            if (auto != null)
                            {
                                Destroy(auto);
                            }

                            // Unlike the Equippable branch, this one leaves currentItem set, so
                            // the item can be shown again if nothing is picked up.
                            if (inventory.Count > 0)
                            {
                                currentItem.SetActive(false);
                                itemIndex = inventory.Count;
                            }

                            // Each source branch below sets the spawned or hit item. A hot tray
                            // with nothing left leaves it null, and nothing is equipped.
                            GameObject thePickedUpItem = null;
                            
                            if(hit.transform.tag == "FoodSource")
                            {
                                // Loads the prefab named after the source's food from the
                                // Resources Food folder. If no prefab of that name exists,
                                // Instantiate throws.
                                thePickedUpItem = Instantiate((GameObject)Resources.Load("Food/" + hit.transform.GetComponent<foodSourceScript>().food.name), hit.transform.position, Quaternion.identity);
                                thePickedUpItem.name = thePickedUpItem.name.Replace("(Clone)", "");

                                burgerBombScript b = thePickedUpItem.transform.GetComponent<burgerBombScript>();
                                keypadHackerScript k = thePickedUpItem.transform.GetComponent<keypadHackerScript>();

                                // Spawned burger bombs and keypad hackers are marked usable here.
                                if(b != null)
                                {
                                    b.usable = true;
                                }

                                if(k != null)
                                {
                                    k.usable = true;
                                }

                            }
                            else if(hit.transform.tag == "Hot Tray")
                            {
                                if (hit.transform.name == "Nug Collection")
                                {
                                    // The count is read from the tray among the hit object's
                                    // parents, while TakeItem goes to hotTrayScript.instance. A
                                    // count of 0, or a hit object with another name, leaves
                                    // thePickedUpItem null.
                                    if (hit.transform.GetComponentInParent<hotTrayScript>().nugIndex > 0)
                                    {
                                        thePickedUpItem = Instantiate(Resources.Load<GameObject>("Food/Salmon Nuggets"), hit.transform.position, Quaternion.identity);
                                        hotTrayScript.instance.TakeItem("nugs");
                                    }
                                }
                                else if (hit.transform.name == "Fry Collection")
                                {
                                    if (hit.transform.GetComponentInParent<hotTrayScript>().fryIndex > 0)
                                    {
                                        thePickedUpItem = Instantiate(Resources.Load<GameObject>("Food/Fries"), hit.transform.position, Quaternion.identity);
                                        hotTrayScript.instance.TakeItem("fries");
                                    }
                                }
                            }
                            else
                            {
                                thePickedUpItem = hit.transform.gameObject;
                            }

                            // When nothing was spawned, the hidden item is shown again, itemIndex
                            // is found again with IndexOf, and the hit object's own interaction
                            // still runs before returning.
                            if (thePickedUpItem == null)
                            {
                                if (inventory.Count > 0)
                                {
                                    currentItem.SetActive(true);
                                    itemIndex = inventory.IndexOf(currentItem);
                                }
                                Interact(hit);
                                return;
                            }

                            inventory.Add(thePickedUpItem);

                            playerHud.AddInventory();

                            isEquipping = true;
                            currentItem = thePickedUpItem;
                            currentItem.transform.parent = equipPosition.transform.parent;
                            currentItem.layer = 29;

                            foreach (Transform child in currentItem.GetComponentsInChildren<Transform>())
                            {
                                child.gameObject.layer = 29;
                            }

                            Rigidbody rb = currentItem.GetComponent<Rigidbody>();
                            rb.isKinematic = true;
                            rb.useGravity = false;

                            grabSource.pitch = Random.Range(1.1f, 1.3f);
                            grabSource.clip = clips[Random.Range(0, 4)];
                            grabSource.Play();

                            // Exact name match that includes the clone suffix; a matching tray has
                            // canTakeFood turned off while it is held.
                            if (currentItem.transform.name == "Food Tray(Clone)")
                            {
                                currentItem.transform.GetComponent<foodTrayScript>().canTakeFood = false;
                            }


                            // Queried on the hit object, which for FoodSource and Hot Tray is the
                            // source rather than the spawned item.
                            IUsable u = hit.collider.transform.GetComponent<IUsable>();

                            if (u != null)
                            {
                                u.usable = true;
                                u.OnEquip();
                                hit.transform.GetComponent<BoxCollider>().enabled = false;
                            }
                        }
                        else
                        {
                            switch (progressManager.instance.language)
                            {
                                case "English":
                                    GameManagement.UtilityScript.ContextPopup("Inventory", "You have too many items!");
                                    break;
                                case "Spanish":
                                    GameManagement.UtilityScript.ContextPopup("Inventario", "Tienes demasiados objetos.");
                                    break;
                                case "Portuguese":
                                    GameManagement.UtilityScript.ContextPopup("Inventário", "Você tem muitos itens");
                                    break;
                                case "Russian":
                                    GameManagement.UtilityScript.ContextPopup("Инвентарь", "У вас слишком много предметов.");
                                    break;
                                case "French":
                                    GameManagement.UtilityScript.ContextPopup("Inventaire", "Tu as trop d'objets en ta possession");
                                    break;
                                case "Turkish":
                                    GameManagement.UtilityScript.ContextPopup("Stok", "Çok fazla nesneye sahipsin");
                                    break;
                                case "Simplified Chinese":
                                    GameManagement.UtilityScript.ContextPopup("物品栏", "身上东西太多了");
                                    break;
                                case "Traditional Chinese":
                                    GameManagement.UtilityScript.ContextPopup("庫存", "你的東西太多");
                                    break;
                                case "Korean":
                                    GameManagement.UtilityScript.ContextPopup("소지품", "아이템이 너무 많습니다.");
                                    break;
                                case "Japanese":
                                    GameManagement.UtilityScript.ContextPopup("所持品", "アイテムがいっぱいです");
                                    break;
                                case "Italian":
                                    GameManagement.UtilityScript.ContextPopup("Inventario", "Hai troppi oggetti");
                                    break;
                                case "German":
                                    GameManagement.UtilityScript.ContextPopup("Inventar", "Du trägst zu viele Gegenstände mit dir herum.");
                                    break;
                                case "Polish":
                                    GameManagement.UtilityScript.ContextPopup("Ekwipunek", "Masz za dużo przedmiotów.");
                                    break;
                            }
                        }
                    }
                }

                // Runs for every hit on interact input, after any pickup above.
                Interact(hit);
            }
        }
        else
        {
            // Nothing is in range, so there is nothing to act on.
            isOverAction = false;
        }
    }

    /// <summary>
    /// Casts 0.7 units ahead with the same mask, and any hit sets tooClose. It runs every unpaused
    /// frame, separately from the pickup raycast.
    /// </summary>
    public void ItemTooCloseToThrow()
    {
        if (Physics.Raycast(transform.position, transform.forward, out RaycastHit hit, 0.7f, ~layersToIgnore))
        {
            tooClose = true;
        }
        else
        {
            tooClose = false;
        }
    }

    /// <summary>
    /// Exponential ease: each frame covers deltaTime * 24 of the remaining gap. At 60 fps that is
    /// 0.4, so after 12 frames about 0.6^12, well under 1%, of the distance remains. Lerp clamps t
    /// at 1, so below 24 fps the item lands on the target in one frame.
    /// </summary>
    void ItemLerp(GameObject item)
    {
        item.transform.position = Vector3.Lerp(item.transform.position, equipPosition.transform.position, Time.deltaTime * 24);
        item.transform.rotation = Quaternion.Slerp(item.transform.rotation, equipPosition.transform.rotation, Time.deltaTime * 24);
    }

    /// <summary>
    /// Same ease for the manual, toward the hand when it is open and toward the stowed position
    /// when it is closed.
    /// </summary>
    void ManualLerp()
    {
        if (equipManual)
        {
            employeeManual.transform.position = Vector3.Lerp(employeeManual.transform.position, manualEquipPos.position, Time.deltaTime * 24);
            employeeManual.transform.rotation = Quaternion.Slerp(employeeManual.transform.rotation, manualEquipPos.rotation, Time.deltaTime * 24);
        }

        if (!equipManual)
        {
            employeeManual.transform.position = Vector3.Lerp(employeeManual.transform.position, manualUnequipPos.position, Time.deltaTime * 24);
            employeeManual.transform.rotation = Quaternion.Slerp(employeeManual.transform.rotation, manualUnequipPos.rotation, Time.deltaTime * 24);
        }
    }

    /// <summary>
    /// Moves position only; items switched in from the inventory keep their rotation.
    /// </summary>
    void InventoryLerp()
    {
        currentItem.transform.position = Vector3.Lerp(currentItem.transform.position, equipPosition.transform.position, Time.deltaTime * 24);
    }

    /// <summary>
    /// Sets isOverAction from the hit. The ICrosshair check runs second and decides the final
    /// value, so an object counts as an action target when it has ICrosshair.
    /// </summary>
    void Crosshair(RaycastHit hit)
    {
        if (hit.collider.transform.GetComponent<IInteractive>() == null)
        {
            isOverAction = false;
        }
        else
        {
            isOverAction = true;
        }

        if (hit.collider.transform.GetComponent<ICrosshair>() == null)
        {
            isOverAction = false;
        }
        else
        {
            isOverAction = true;
        }
    }

    /// <summary>
    /// Calls Interact on the hit object's IInteractive, if it has one.
    /// </summary>
    void Interact(RaycastHit hit)
    {
        IInteractive i = hit.collider.transform.GetComponent<IInteractive>();

        if (i != null)
        {
            i.Interact();
        }
    }

    /// <summary>
    /// Works only while hands are empty. Over an action target the full crosshair shows and the
    /// tick plays once; away from one, the hollow crosshair returns and the tick is re-armed. While
    /// an item is held, both images keep their last state.
    /// </summary>
    void CrossHairCheck()
    {
        if (isOverAction && !currentItem)
        {
            hollowCrosshair.enabled = false;
            fullCrosshair.enabled = true;

            if (hasTicked == false)
            {
                hasTicked = true;
                tick.Play();
            }


        }

        if (!isOverAction && !currentItem)
        {
            hollowCrosshair.enabled = true;
            fullCrosshair.enabled = false;
            hasTicked = false;
        }
    }

    /// <summary>
    /// Puts a given object straight into the hand for other scripts, skipping the raycast, and
    /// returns without doing anything when four items are already held. It follows the same steps
    /// as an Equippable pickup, including the itemIndex example there. It does not check
    /// isEquipping or call the savable manager.
    /// </summary>
    public void ForceEquip(GameObject g)
    {
        if (inventory.Count >= 4)
        {
            return;
        }

        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

        if (inventory.Count > 0)
        {
            currentItem.SetActive(false);
            currentItem = null;
            itemIndex = inventory.Count;
        }

        g.transform.tag = "Inventory";

        inventory.Add(g);

        playerHud.AddInventory();

        isEquipping = true;
        currentItem = g;
        currentItem.transform.parent = equipPosition.transform.parent;

        if (currentItem.transform.GetComponent<cook_BurgerScript>())
        {
            currentItem.layer = 31;
        }
        else
        {
            currentItem.layer = 29;
        }

        foreach (Transform child in currentItem.GetComponentsInChildren<Transform>())
        {
            child.gameObject.layer = 29;
        }

        Rigidbody rb = currentItem.GetComponent<Rigidbody>();
        rb.isKinematic = true;
        rb.useGravity = false;

        grabSource.pitch = Random.Range(1.1f, 1.3f);
        grabSource.clip = clips[Random.Range(0, 4)];
        grabSource.Play();

        // IUsable items need a BoxCollider, which is turned off while they are held.
        IUsable u = g.transform.GetComponent<IUsable>();

        if (u != null)
        {
            u.usable = true;
            u.OnEquip();
            g.transform.GetComponent<BoxCollider>().enabled = false;
        }
    }

}
