/*
 * Handles the player's hands each frame: a forward raycast picks up or interacts with objects,
 * held items sit in a list of at most four, and throwing, storing or using an item removes it and
 * brings the last remaining entry forward. Update does nothing while the timescale is zero,
 * advances three short transition timers first, and blocks pickup, throwing and scrolling while a
 * transition or the manual is active. The flags isEquipping, isEquipFromInventory and
 * isEquippingManual are set by the action methods and cleared by those timers, so an action gets
 * its lerp only by setting its flag. The manual, backpack and flashlight toggles work through
 * shared singletons, and each one re-sets the cursor lock and player pause to match the mode now
 * shown.
 */
using System.Collections.Generic;
using GameManagement;
using InControl;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using RayFire;
using UnityEngine.EventSystems;

/// <summary>
/// Other scripts reach this component through the static instance. The action methods keep
/// itemIndex on currentItem's slot in inventory: a pickup sets it to the new item's index, a scroll
/// wraps it, and a throw or store moves it to the last entry.
/// </summary>
public class moddedPlayerInteraction : MonoBehaviour
{
    /// <summary>
    /// Shown when backpack mode opens and hidden when it closes.
    /// </summary>
    [SerializeField] public GameObject backpackSelection;
    /// <summary>
    /// Gets UI focus when the backpack opens, so a gamepad can navigate at once. Selection is
    /// cleared just before, because the EventSystem ignores a request to select the object that is
    /// already selected.
    /// </summary>
    [SerializeField] private GameObject backpackFirstButton;
    /// <summary>
    /// Held objects in pickup order. The pickup paths refuse a fifth entry, and only the entry at
    /// itemIndex is kept active.
    /// </summary>
    [SerializeField] public List<GameObject> inventory;
    /// <summary>
    /// Index of currentItem in inventory. After a throw or store it becomes Count - 1, or 0 when
    /// the list empties.
    /// </summary>
    public int itemIndex;
    /// <summary>
    /// Null when inventory is empty. Otherwise it is the one visible held object that the throw,
    /// rotate and lerp code moves.
    /// </summary>
    [SerializeField] private GameObject currentItem;
    /// <summary>
    /// Target pose for the pickup and swap lerps. Its parent also becomes the held item's parent,
    /// so the item follows the same transform as this point.
    /// </summary>
    [SerializeField] private GameObject equipPosition;
    /// <summary>
    /// A swapped-in item is teleported here first and then drawn toward equipPosition, which
    /// produces the swap motion.
    /// </summary>
    [SerializeField] private GameObject inventoryPosition;
    /// <summary>
    /// Told AddInventory or RemoveInventory on every list change, so its count stays equal to
    /// inventory.Count.
    /// </summary>
    playerHudScript playerHud;
    /// <summary>
    /// Set in Awake. If more than one of these components exists, the last one to wake is the one
    /// referenced.
    /// </summary>
    public static moddedPlayerInteraction instance;
    /// <summary>
    /// True during the pickup lerp. LerpTimer clears it, and until then throwing, rotating and
    /// further pickups are blocked.
    /// </summary>
    [HideInInspector] public bool isEquipping;
    /// <summary>
    /// True while a swapped-in or promoted item is lerping in. EquippingLerpTimer clears it.
    /// </summary>
    [HideInInspector] public bool isEquipFromInventory;
    /// <summary>
    /// Start sets this to 0.2 s, but after each swap it is reset to 0.4 s, so the first swap is
    /// shorter than later ones.
    /// </summary>
    float equipLerpTimer;
    /// <summary>
    /// Counts down the pickup lerp. lerpTimeMem holds its starting value for the reset.
    /// </summary>
    float lerpTime;
    float lerpTimeMem;
    /// <summary>
    /// Counts down the manual's move between hand and stow positions. manualLerpTimeMem holds the
    /// reset value.
    /// </summary>
    float manualLerpTime;
    float manualLerpTimeMem;
    /// <summary>
    /// Mirrors flashlight.enabled, and progressManager stores the same state as 1 or 0.
    /// </summary>
    public bool flashlightOn;
    Light flashlight;
    /// <summary>
    /// Refreshed at the start of every Update from InControl's active device, so the gamepad checks
    /// read whichever device is current.
    /// </summary>
    InputDevice id;
    /// <summary>
    /// Replaced in Start by the AudioSource on this object, so the inspector value does not last.
    /// </summary>
    [SerializeField] AudioSource grabSource;
    /// <summary>
    /// Picked with Random.Range(0, 4), whose integer upper bound is exclusive, so this needs at
    /// least four clips.
    /// </summary>
    [SerializeField] AudioClip[] clips;
    /// <summary>
    /// Picked over the whole array length, so any non-empty array works.
    /// </summary>
    [SerializeField] AudioClip[] itemSwapSounds;
    /// <summary>
    /// Index 0 plays when the light turns on. ForceFlashlightToggle also plays index 1 when it
    /// turns off, so two clips are needed.
    /// </summary>
    [SerializeField] AudioClip[] flashLightSounds;
    [SerializeField] AudioSource flashLightSoundSource;
    /// <summary>
    /// Inverted with ~ in both raycasts, so the rays hit every layer except these.
    /// </summary>
    [SerializeField] LayerMask layersToIgnore;
    Image hollowCrosshair;
    Image fullCrosshair;
    /// <summary>
    /// Set by Crosshair from the object under the ray and cleared when the ray hits nothing. While
    /// true, throwing is suppressed, so the shared bumper release interacts instead.
    /// </summary>
    public bool isOverAction;
    /// <summary>
    /// True when something lies within 0.7 units ahead, and throwing is refused then.
    /// </summary>
    public bool tooClose;
    /// <summary>
    /// Its squared speed adds forward force to throws, so moving throws go farther.
    /// </summary>
    [SerializeField] KinematicCharacterController.KinematicCharacterMotor motor;
    /// <summary>
    /// True while the employee manual is held open. It blocks the flashlight, pickups, throws and
    /// inventory scrolling.
    /// </summary>
    public bool equipManual;
    /// <summary>
    /// True during the manual's hand lerp. The manual and backpack toggles refuse to start while it
    /// is set.
    /// </summary>
    bool isEquippingManual;
    Transform manualEquipPos;
    Transform manualUnequipPos;
    GameObject employeeManual;
    employeeManualScript ems;
    [SerializeField] AudioSource tick;
    /// <summary>
    /// Keeps the tick from replaying every frame while the ray stays on an action. It resets once
    /// the hollow crosshair returns.
    /// </summary>
    bool hasTicked;

    /// <summary>
    /// Runs before any Start, so other scripts can read instance from their own Start.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // All three lerp windows start at 0.2 s; the Mem copies are what the timers reset to.
        lerpTime = .2f;
        lerpTimeMem = lerpTime;
        equipLerpTimer = .2f;
        manualLerpTime = .2f;
        manualLerpTimeMem = manualLerpTime;
        // Overrides the serialized grabSource, so the grab sound comes from this object's own
        // AudioSource.
        grabSource = GetComponent<AudioSource>();
        // GameObject.Find returns only active objects, so these named objects must exist and be
        // active when Start runs, or the GetComponent call that follows throws.
        hollowCrosshair = GameObject.Find("Hollow Crosshair").GetComponent<Image>();
        fullCrosshair = GameObject.Find("Full Crosshair").GetComponent<Image>();
        manualEquipPos = GameObject.Find("Left Hand Position").transform;
        manualUnequipPos = GameObject.Find("Left Hand Unequip Position").transform;
        employeeManual = GameObject.Find("Employee Manual");
        playerHud = GameObject.Find("PlayerCanvas").GetComponentInChildren<playerHudScript>();
        // The light starts off to match flashlightOn's default of false.
        flashlight = GameObject.Find("Player Flashlight").GetComponent<Light>();
        flashlight.enabled = false;
        // Looks up the same object as employeeManual, caching its script for the usable toggles.
        ems = GameObject.Find("Employee Manual").GetComponent<employeeManualScript>();
    }

    // Update is called once per frame
    void Update()
    {
        // Read before the action methods, so every gamepad check this frame uses the same device.
        id = InputManager.ActiveDevice;

        // With the timescale at zero (the game paused), no timers advance and no input is read.
        if(Time.timeScale > 0)
        {
            // Timers run first, so a transition that ends this frame clears its flag before the
            // gate below, and input is read in that same frame.
            LerpTimer();
            ManualTimer();
            EquippingLerpTimer();

            // Pickup, throw and scroll are read only when no transition is running and the manual
            // is closed, so an item is never thrown mid-lerp or swapped twice at once.
            if (!equipManual && !isEquipFromInventory && !isEquipping)
            {
                Raycast();
                ThrowFood();
                ChangeInventory();
            }
        
            // These run even during transitions. Each checks its own flags, for example
            // RotateHeldItem refuses during isEquipping.
            RotateHeldItem();
            ItemTooCloseToThrow();
            FlashlightControl();
            EquipManual();
            CrossHairCheck();
            // Runs last, after the manual toggle, so both toggles see the same flags within one
            // frame.
            BackpackControl();
        }
    }

    /// <summary>
    /// With empty hands the backpack key opens or closes backpack mode, which needs at least one
    /// stored item. Holding an item stores it instead, unless the backpack already has eight items
    /// or the item is a burger bomb. Nothing happens before the backpack is owned (hasBackpack ==
    /// 1) or during any hand transition.
    /// </summary>
    void BackpackControl()
    {
        // The keybinding and the gamepad's Action2 press trigger the same toggle.
        if (inputManager.instance.GetKeyDown(KeybindingActions.Backpack) || id.Action2.WasPressed)
        {
            // hasBackpack is stored as an int, so only exactly 1 counts as owned.
            if (progressManager.instance.hasBackpack == 1 && !isEquipping & !isEquippingManual && !isEquipFromInventory)
            {
                if (currentItem == null)
                {
                    // Refuses while the backpack is still animating (isMoving or isLerp) and when
                    // it is empty, so a toggle cannot interrupt a move or open onto nothing.
                    if (!newBackpackScript.instance.isMoving && progressManager.instance.backpackContents.Count > 0 && !newBackpackScript.instance.isLerp)
                    {
                        newBackpackScript.instance.ZipSound();
                        // Flipped first; the two ifs below read the new value, so exactly one of
                        // them runs.
                        newBackpackScript.instance.backpackMode = !newBackpackScript.instance.backpackMode;
                        
                        if (newBackpackScript.instance.backpackMode)
                        {
                            // Opening sets backpackJumpPrevention and starts the backpack move,
                            // pauses the player and frees the cursor for the selection UI.
                            newBackpackScript.instance.backpackJumpPrevention = true;
                            newBackpackScript.instance.isLerp = true;
                            newBackpackScript.instance.isMoving = true;                         
                            UtilityScript.PausePlayer();
                            Cursor.lockState = CursorLockMode.None;
                            Cursor.visible = true;
                            backpackSelection.SetActive(true);
                            EventSystem.current.SetSelectedGameObject(null);
                            EventSystem.current.SetSelectedGameObject(backpackFirstButton);
                        }
                        
                        if (!newBackpackScript.instance.backpackMode)
                        {
                            // Closing reverses each step of the opening branch, and selection is
                            // cleared before the panel is hidden.
                            newBackpackScript.instance.backpackJumpPrevention = false;
                            newBackpackScript.instance.isLerp = true;
                            newBackpackScript.instance.isMoving = true;                           
                            UtilityScript.ResumePlayer();
                            Cursor.lockState = CursorLockMode.Locked;
                            Cursor.visible = false;
                            EventSystem.current.SetSelectedGameObject(null);
                            backpackSelection.SetActive(false);
                        }

                        // If the manual was open, it is toggled off. ForceManualInteraction ends
                        // by locking the cursor, so the cursor is freed and the player paused
                        // again afterwards.
                        if (equipManual)
                        {
                            ForceManualInteraction();
                            Cursor.lockState = CursorLockMode.None;
                            Cursor.visible = true;
                            UtilityScript.PausePlayer();
                        }
                    }
                    else
                    {
                        // The popup text is chosen by the saved language name. A language not
                        // listed here shows no popup.
                        switch (progressManager.instance.language)
                        {
                            case "English":
                                UtilityScript.ContextPopup("Backpack Management", "Place items in your backpack first");
                                break;
                            case "Spanish":
                                UtilityScript.ContextPopup("Gestión de la mochila", "Mete antes algunos objetos.");
                                break;
                            case "Portuguese":
                                UtilityScript.ContextPopup("Gerenciamento de mochila", "Coloque itens na sua mochila primeiro!");
                                break;
                            case "Russian":
                                UtilityScript.ContextPopup("Вместительность рюкзака", "Сначала положите в рюкзак предметы!");
                                break;
                            case "French":
                                UtilityScript.ContextPopup("Gestion du sac à dos", "Commence par placer des objets dans ton sac à dos");
                                break;
                            case "Turkish":
                                UtilityScript.ContextPopup("Sırt Çantası Yönetimi", "İlk önce, sırt çantana nesneler yerleştir!");
                                break;
                            case "Simplified Chinese":
                                UtilityScript.ContextPopup("背包管理", "先在背包里放点东西！");
                                break;
                            case "Traditional Chinese":
                                UtilityScript.ContextPopup("背包管理", "先在你背包中放些東西！");
                                break;
                            case "Korean":
                                UtilityScript.ContextPopup("가방 관리", "우선 가방에 아이템을 넣으세요!");
                                break;
                            case "Japanese":
                                UtilityScript.ContextPopup("バックパック管理", "荷物を先に入れてください");
                                break;
                            case "Italian":
                                UtilityScript.ContextPopup("Gestione zaino", "Prima metti degli oggetti nello zaino!");
                                break;
                            case "German":
                                UtilityScript.ContextPopup("Rucksackverwaltung", "Lege zuerst ein paar Sachen in deinen Rucksack!");
                                break;
                            case "Polish":
                                UtilityScript.ContextPopup("Zarządzanie plecakiem", "Najpierw włóż przedmioty do plecaka!");
                                break;
                        }
                    }
                }
                else
                {
                    //check if the backpack is full before adding an item to it
                    if (progressManager.instance.backpackContents.Count >= 8)
                    {
                        // Eight is the backpack's capacity. At Count 8 or more, only this popup
                        // runs and the store branch below is skipped.
                        switch (progressManager.instance.language)
                        {
                            case "English":
                                UtilityScript.ContextPopup("Backpack Management", "Your Backpack is full! Take some items out first");
                                break;
                            case "Spanish":
                                UtilityScript.ContextPopup("Backpack Management", "Your Backpack is full! Take some items out first");
                                break;
                            case "Portuguese":
                                UtilityScript.ContextPopup("Backpack Management", "Your Backpack is full! Take some items out first");
                                break;
                            case "Russian":
                                UtilityScript.ContextPopup("Backpack Management", "Your Backpack is full! Take some items out first");
                                break;
                            case "French":
                                UtilityScript.ContextPopup("Backpack Management", "Your Backpack is full! Take some items out first");
                                break;
                            case "Turkish":
                                UtilityScript.ContextPopup("Backpack Management", "Your Backpack is full! Take some items out first");
                                break;
                            case "Simplified Chinese":
                                UtilityScript.ContextPopup("Backpack Management", "Your Backpack is full! Take some items out first");
                                break;
                            case "Traditional Chinese":
                                UtilityScript.ContextPopup("Backpack Management", "Your Backpack is full! Take some items out first");
                                break;
                            case "Korean":
                                UtilityScript.ContextPopup("Backpack Management", "Your Backpack is full! Take some items out first");
                                break;
                            case "Japanese":
                                UtilityScript.ContextPopup("Backpack Management", "Your Backpack is full! Take some items out first");
                                break;
                            case "Italian":
                                UtilityScript.ContextPopup("Backpack Management", "Your Backpack is full! Take some items out first");
                                break;
                            case "German":
                                UtilityScript.ContextPopup("Backpack Management", "Your Backpack is full! Take some items out first");
                                break;
                            case "Polish":
                                UtilityScript.ContextPopup("Backpack Management", "Your Backpack is full! Take some items out first");
                                break;
                        }
                    }

                    // The manual and transition flags are checked again here, so an item mid-lerp
                    // is never stored.
                    if (progressManager.instance.backpackContents.Count < 8 && !equipManual && !isEquipFromInventory && !isEquipping)
                    {
                        //backpack cannot hold burger bombs!
                        if (currentItem.transform.GetComponent<burgerBombScript>() == null)
                        {
                            // Raises the HUD backpack icon to full opacity to show the backpack
                            // now holds something.
                            Color backpackSelectionColor = playerHudScript.instance.backpackTrueIcon.color;
                            backpackSelectionColor.a = 1;
                            playerHudScript.instance.backpackTrueIcon.color = backpackSelectionColor;

                            // Removes the "(Clone)" suffix that Instantiate adds, so the stored
                            // name matches the base name given to the selector.
                            string tempName = currentItem.name.Replace("(Clone)", "");
                            currentItem.name = tempName;
                            newBackpackScript.instance.ZipSound();
                            newBackpackScript.instance.AddItemToSelector(currentItem);
                            // UseItem reassigns currentItem to the next held item or null, so this
                            // reference keeps the stored object.
                            GameObject temp = currentItem;
                            // UseItem removes the object from inventory and the HUD and brings the
                            // next item forward, without any physics or throw callback.
                            UseItem();
                            progressManager.instance.backpackContents.Add(temp);
                            // Reparented under progressManager's object and deactivated, so the
                            // item is hidden and kept off the player's hands.
                            temp.transform.parent = progressManager.instance.transform;
                            temp.SetActive(false);
                            newBackpackScript.instance.menu.UpdateUI();
                        }
                        else
                        {
                            // Burger bombs are turned away with this localized popup and stay in
                            // hand.
                            switch (progressManager.instance.language)
                            {
                                case "English":
                                    UtilityScript.ContextPopup("Burger Bomb", "This item is too dangerous to store in the backpack!");
                                    break;
                                case "Spanish":
                                    UtilityScript.ContextPopup("Bomburguesas", "Esto es demasiado peligroso para guardarlo en la mochila.");
                                    break;
                                case "Portuguese":
                                    UtilityScript.ContextPopup("Bomba de hambúrguer", "Este item é perigoso demais para ser guardado na mochila");
                                    break;
                                case "Russian":
                                    UtilityScript.ContextPopup("Бургерная бомба", "Этот предмет слишком опасен для хранения в рюкзаке.");
                                    break;
                                case "French":
                                    UtilityScript.ContextPopup("Bombe burger", "Cet objet est trop dangereux pour le mettre dans ton sac à dos");
                                    break;
                                case "Turkish":
                                    UtilityScript.ContextPopup("Burger Bombası", "Bu nesne, sırt çantasında saklanmak için fazla tehlikeli");
                                    break;
                                case "Simplified Chinese":
                                    UtilityScript.ContextPopup("汉堡炸弹", "该物品太过危险，无法放在背包里");
                                    break;
                                case "Traditional Chinese":
                                    UtilityScript.ContextPopup("漢堡炸彈", "這個物品放進背包裡太危險");
                                    break;
                                case "Korean":
                                    UtilityScript.ContextPopup("버거 폭탄", "가방에 보관하기에는 너무 위험합니다.");
                                    break;
                                case "Japanese":
                                    UtilityScript.ContextPopup("バーガーボム", "このアイテムは危険すぎてバックパックには入りません");
                                    break;
                                case "Italian":
                                    UtilityScript.ContextPopup("Bomba Burger", "Quest'oggetto è troppo pericoloso per essere riposto nello zaino");
                                    break;
                                case "German":
                                    UtilityScript.ContextPopup("Burger-Bombe", "Etwas so Gefährliches packst du besser nicht in deinen Rucksack.");
                                    break;
                                case "Polish":
                                    UtilityScript.ContextPopup("Burgerowa bomba", "Ten przedmiot jest zbyt niebezpieczny, żeby można go było trzymać w plecaku.");
                                    break;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Flips backpack mode and starts the backpack's move without touching backpackJumpPrevention
    /// or backpackSelection. Closing also hides backpackCanvas. EquipManual calls it to shut the
    /// backpack when the manual is toggled.
    /// </summary>
    public void ForceBackpackInteraction()
    {
        newBackpackScript.instance.backpackMode = !newBackpackScript.instance.backpackMode;

        if (newBackpackScript.instance.backpackMode)
        {
            newBackpackScript.instance.isLerp = true;
            newBackpackScript.instance.isMoving = true;
            UtilityScript.PausePlayer();
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }

        if (!newBackpackScript.instance.backpackMode)
        {
            newBackpackScript.instance.isLerp = true;
            newBackpackScript.instance.isMoving = true;
            UtilityScript.ResumePlayer();
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            newBackpackScript.instance.backpackCanvas.SetActive(false);          
        }
    }

    /// <summary>
    /// The manual key toggles the employee manual unless a recording is playing or a hand
    /// transition is running. Each toggle resets the manual to page 0, turns the flashlight off,
    /// refreshes stats, starts the hand lerp and sets the cursor and pause state for the new mode.
    /// An open backpack is closed first through ForceBackpackInteraction.
    /// </summary>
    public void EquipManual()
    {
        // The recording check comes first, so the manual cannot be opened while playerHud plays
        // audio.
        if ((inputManager.instance.GetKeyDown(KeybindingActions.Manual) || id.Action4.WasPressed) && !playerHudScript.instance.isPlayingRecording)
        {
            // Only isEquippingManual and isEquipping are checked, so a manual toggle can start
            // during an inventory swap.
            if (!isEquippingManual && !isEquipping)
            {
                // Toggled before the checks below, which branch on the new value.
                equipManual = !equipManual;
               
                // The manual reopens at page 0 however it was left.
                employeeManualScript.instance.GotoPage(0);

                // FlashlightControl refuses while the manual is open, so the light is switched off
                // here to keep it off for that whole time.
                if (flashlightOn)
                {
                    ForceFlashlightToggle();
                }

                if (currentItem != null)
                {
                    ThrowFood();
                }

                // Stats are refreshed on every toggle, so the page is current when shown.
                statsPageScript.instance.RefreshStats();

                // ManualTimer then runs the 0.2 s move toward the hand or stow position, depending
                // on equipManual.
                isEquippingManual = true;
                // A random pitch between 1.1 and 1.3 varies the repeated grab sound.
                grabSource.pitch = Random.Range(1.1f, 1.3f);
                grabSource.clip = clips[Random.Range(0, 4)];
                grabSource.Play();

                // Opening pauses the player, frees the cursor and focuses the manual's first
                // button for gamepad use.
                if (equipManual)
                {
                    ems.usable = true;
                    UtilityScript.PausePlayer();
                    Cursor.lockState = CursorLockMode.None;
                    Cursor.visible = true;
                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(employeeManualScript.instance.firstButton);
                }

           
                // Closing gives control back and clears UI selection, so a later submit does not
                // press a hidden button.
                if (!equipManual)
                {
                    ems.usable = false;
                    UtilityScript.ResumePlayer();
                    Cursor.lockState = CursorLockMode.Locked;
                    Cursor.visible = false;
                    EventSystem.current.SetSelectedGameObject(null);
                }
             
                
                // Resets the pickup lerp countdown, so a later pickup starts with the full window.
                lerpTime = lerpTimeMem;               

                // The backpack closes here, and the cursor is freed and the player paused again
                // because ForceBackpackInteraction's close branch had locked and resumed them.
                if (newBackpackScript.instance.backpackMode)
                {
                    ForceBackpackInteraction();
                    Cursor.lockState = CursorLockMode.None;
                    Cursor.visible = true;
                    UtilityScript.PausePlayer();
                }

                // Runs on every toggle, so the pages follow the current language setting.
                employeeManualScript.instance.LanguageRefreshPages();
            }
        }
    }

    /// <summary>
    /// Toggles the manual like EquipManual but skips the input, recording, flashlight and stats
    /// steps, and it always ends with the cursor locked and hidden. BackpackControl calls it and
    /// then re-frees the cursor itself.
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
            UtilityScript.PausePlayer();
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(employeeManualScript.instance.firstButton);
        }

        if (!equipManual)
        {
            ems.usable = false;
            UtilityScript.ResumePlayer();
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            EventSystem.current.SetSelectedGameObject(null);
        }
      
        lerpTime = lerpTimeMem;       
        // These last two lines override whichever branch ran above, so a caller that needs a free
        // cursor must unlock it afterwards.
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    /// <summary>
    /// The flashlight key or right stick click toggles the player light, unless the manual is open.
    /// Each toggle updates the HUD icon's opacity (1 on, 0.25 off), the saved 1/0 flag and plays
    /// clip 0.
    /// </summary>
    private void FlashlightControl()
    {
        if (inputManager.instance.GetKeyDown(KeybindingActions.flashlight) || id.RightStickButton.WasPressed)
        {
            // The manual check keeps the light off while it is open, which EquipManual relies on
            // after switching it off.
            if (!equipManual)
            {
                flashlightOn = !flashlightOn;

                if (flashlightOn)
                {
                    flashlight.enabled = true;
                    Color tempColor = playerHudScript.instance.flashlightIcon.color;
                    tempColor.a = 1;
                    playerHudScript.instance.flashlightIcon.color = tempColor;
                    // Saved as an int, 1 for on and 0 for off.
                    progressManager.instance.flashlightOn = 1;
                    flashLightSoundSource.clip = flashLightSounds[0];
                    flashLightSoundSource.Play();
                }

                if (!flashlightOn)
                {
                    flashlight.enabled = false;
                    Color tempColor = playerHudScript.instance.flashlightIcon.color;
                    tempColor.a = .25f;
                    playerHudScript.instance.flashlightIcon.color = tempColor;
                    progressManager.instance.flashlightOn = 0;
                    flashLightSoundSource.clip = flashLightSounds[0];
                    flashLightSoundSource.Play();
                }
            }
        }
    }

    /// <summary>
    /// Toggles the flashlight with no input or manual check. Unlike FlashlightControl it plays a
    /// one-shot at this object's position at half volume, clip 0 on and clip 1 off.
    /// </summary>
    public void ForceFlashlightToggle()
    {
        flashlightOn = !flashlightOn;

        if (flashlightOn)
        {
            flashlight.enabled = true;
            Color tempColor = playerHudScript.instance.flashlightIcon.color;
            tempColor.a = 1;
            playerHudScript.instance.flashlightIcon.color = tempColor;
            progressManager.instance.flashlightOn = 1;
            AudioSource.PlayClipAtPoint(flashLightSounds[0], transform.position, .5f);
        }

        if (!flashlightOn)
        {
            flashlight.enabled = false;
            Color tempColor = playerHudScript.instance.flashlightIcon.color;
            tempColor.a = .25f;
            playerHudScript.instance.flashlightIcon.color = tempColor;
            progressManager.instance.flashlightOn = 0;
            AudioSource.PlayClipAtPoint(flashLightSounds[1], transform.position, .5f);
        }
    }

    /// <summary>
    /// The rotate key or Action3 turns the held item 90 degrees about its local Y axis, except
    /// during the pickup lerp, whose Slerp toward equipPosition would undo the turn.
    /// </summary>
    private void RotateHeldItem()
    {
        if(currentItem != null)
        {
            if(inputManager.instance.GetKeyDown(KeybindingActions.Rotate) || id.Action3.WasPressed)
            {
                if (!isEquipping)
                {
                    // Four presses bring the item back to its starting orientation.
                    currentItem.transform.Rotate(0, 90, 0);
                    grabSource.pitch = Random.Range(1.1f, 1.3f);
                    grabSource.clip = clips[Random.Range(0, 4)];
                    grabSource.Play();
                }
            }
        }
    }

    /// <summary>
    /// Counts down the pickup window and drags currentItem toward equipPosition each frame. When
    /// the countdown reaches zero it resets and isEquipping clears.
    /// </summary>
    void LerpTimer()
    {
        if(isEquipping)
        {
            lerpTime -= Time.deltaTime;
            // Called only while isEquipping holds, which every pickup sets together with a
            // non-null currentItem.
            ItemLerp(currentItem);

            if (lerpTime <= 0)
            {
                // Resetting here means the next pickup always gets the full 0.2 s.
                lerpTime = lerpTimeMem;
                isEquipping = false;
            }
        }
    }

    /// <summary>
    /// Counts down the swap window and moves the held item toward equipPosition. When it expires,
    /// isEquipFromInventory clears and input is accepted again.
    /// </summary>
    void EquippingLerpTimer()
    {
        if(isEquipFromInventory)
        {
            equipLerpTimer -= Time.deltaTime;
            InventoryLerp();

            if (equipLerpTimer <= 0)
            {
                // Resets to 0.4 s rather than Start's 0.2 s, so every later swap takes twice as
                // long as the first.
                equipLerpTimer = .4f;
                isEquipFromInventory = false;
            }
        }
    }

    /// <summary>
    /// Runs the manual's move between hand and stow positions for manualLerpTime seconds, then
    /// clears isEquippingManual so the manual and backpack keys work again.
    /// </summary>
    void ManualTimer()
    {
        if(isEquippingManual)
        {
            manualLerpTime -= Time.deltaTime;
            ManualLerp();

            if(manualLerpTime <= 0)
            {
                manualLerpTime = manualLerpTimeMem;
                isEquippingManual = false;
            }
        }
    }

    /// <summary>
    /// Scroll or D-pad right moves one slot forward and scroll or D-pad left one slot back,
    /// wrapping at both ends, and Alpha1 jumps to slot 0. Each change hides the other items, shows
    /// the chosen one at inventoryPosition and starts the swap lerp.
    /// </summary>
    void ChangeInventory()
    {
        // Needs at least one item, since every path below indexes inventory.
        if (!isEquipFromInventory && inventory.Count > 0)
        {
            // Any positive scroll value moves forward, so a single wheel notch changes exactly one
            // slot per frame.
            if(Input.GetAxis("Mouse ScrollWheel") > 0 || id.DPadRight.WasPressed)
            {
                // Scrolling forward while a burger bomb is held throws it instead of switching.
                if (currentItem.GetComponent<burgerBombScript>() != null)
                {
                    ForceThrow();
                    return;
                }

                // Forward wrap example: with three items, index 0 goes to 1, then 2, and from 2 it
                // wraps back to 0.
                if (itemIndex < inventory.Count - 1)
                {
                    itemIndex++;
                }
                else
                {
                    itemIndex = 0;
                }

                // All items are hidden first, so only the chosen slot stays active.
                foreach (GameObject item in inventory)
                {
                    item.SetActive(false);
                }
                currentItem = inventory[itemIndex];
                inventory[itemIndex].SetActive(true);
                grabSource.pitch = Random.Range(1.1f, 1.3f);
                grabSource.clip = itemSwapSounds[Random.Range(0, itemSwapSounds.Length)];
                grabSource.Play();
                isEquipFromInventory = true;
                // Teleported to inventoryPosition so that InventoryLerp draws it from there to the
                // hand.
                currentItem.transform.position = inventoryPosition.transform.position;
            }
            else if (Input.GetAxis("Mouse ScrollWheel") < 0 || id.DPadLeft.WasPressed)
            {
                // Backward wrap example: with three items, index 0 jumps to 2, then goes to 1.
                if (itemIndex > 0)
                {
                    itemIndex--;
                }
                else
                {
                    itemIndex = inventory.Count - 1;
                }

                foreach (GameObject item in inventory)
                {
                    item.SetActive(false);
                }
                currentItem = inventory[itemIndex];
                inventory[itemIndex].SetActive(true);
                grabSource.pitch = Random.Range(1.1f, 1.3f);
                grabSource.clip = itemSwapSounds[Random.Range(0, itemSwapSounds.Length)];
                grabSource.Play();
                isEquipFromInventory = true;
                currentItem.transform.position = inventoryPosition.transform.position;
            }

            // Alpha1 hides only the current slot and shows slot 0. It runs even if a scroll above
            // already started a swap this frame.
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


    //modular - used for throwing
    public void ThrowFood()
    {
        // Throw input, or a right bumper release, launches the held item unless the ray is on an
        // interactive object. Because the bumper also drives Interact, isOverAction decides which
        // of the two happens.
        if(!isOverAction && currentItem != null && (inputManager.instance.GetKeyDown(KeybindingActions.Throw) || id.RightBumper.WasReleased))
        {
            // Throwing is refused during any lerp and when something lies within 0.7 units, so the
            // item is not pushed into a wall.
            if (!isEquipping && !tooClose && !isEquipFromInventory)
            {
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
                // Detached from the hand before physics is re-enabled, so it no longer follows the
                // player.
                currentItem.transform.parent = null;

                Rigidbody rb = currentItem.GetComponent<Rigidbody>();

                // Non-kinematic with gravity again, since pickup had frozen it.
                rb.isKinematic = false;
                rb.useGravity = true;

                // Forces in world space along the player's axes: 325 forward, 25 left and 25 up,
                // so the arc goes slightly left and up.
                rb.AddForce(transform.forward * 325f);
                rb.AddForce(-transform.right * 25f);
                rb.AddForce(transform.up * 25f);
                // Example: moving at 3 units/s gives sqrMagnitude 9, adding 36 to the 325 forward
                // for 361 in all, and the extra grows with the square of speed.
                rb.AddForce(transform.forward * motor.Velocity.sqrMagnitude * 4);

                grabSource.pitch = Random.Range(1.1f, 1.3f);
                grabSource.clip = clips[Random.Range(0, 4)];
                grabSource.Play();

                //usable changes
                if (currentItem.transform.tag == "Sandwich Topping" || currentItem.transform.tag == "Meat" || currentItem.transform.tag == "Finished Food Item")
                {
                    // Food-tagged items go to layer 31 and everything else to layer 28.
                    // GetComponentsInChildren includes the root, so the whole hierarchy is set.
                    currentItem.layer = 31;

                    foreach (Transform item in currentItem.GetComponentsInChildren<Transform>())
                    {
                        item.gameObject.layer = 31;
                    }
                }
                else
                {
                    currentItem.layer = 28;

                    foreach (Transform item in currentItem.GetComponentsInChildren<Transform>())
                    {
                        item.gameObject.layer = 28;
                    }
                }

                // IUsable items stop being usable, get their throw callback and have their
                // BoxCollider re-enabled. Pickup disables that collider, so such items must have
                // one.
                IUsable usable = currentItem.GetComponent<IUsable>();
                if (usable != null)
                {
                    usable.usable = false;
                    usable.OnThrow();
                    // GetComponent here assumes a BoxCollider exists on any IUsable item.
                    currentItem.transform.GetComponent<BoxCollider>().enabled = true;
                }


                //save items on apartment only
                if (SceneManager.GetActiveScene().name == "Apartment")
                {
                    // Only in the Apartment scene is the thrown item given an ES3AutoSave (Easy
                    // Save) component and a save run, so dropped items persist there. Pickup
                    // removes that component again.
                    if (currentItem.GetComponent<ES3AutoSave>() == null)
                    {
                        currentItem.AddComponent<ES3AutoSave>();
                    }

                    // Saves right away, so the new resting object is recorded at once.
                    ES3AutoSaveMgr.Current.Save();
                }

                // Removed from the list before the next item is chosen, so the Count below already
                // excludes it.
                inventory.Remove(currentItem);
                playerHud.RemoveInventory();

                // Items picked up as Equippable carry the tag "Inventory". They go back to
                // Equippable, or to Meat if they carry a cook_BurgerScript, so the raycast can
                // pick them up again through the right branch.
                if (currentItem.transform.tag == "Inventory")
                {
                    if (currentItem.transform.GetComponent<cook_BurgerScript>() != null)
                    {
                        currentItem.transform.tag = "Meat";
                    }
                    else
                    {
                        currentItem.transform.tag = "Equippable";
                    }
                }

                // RayfireRigid's initialized flag is cleared so that Initialize runs again now
                // that the object is loose.
                RayfireRigid rigid = currentItem.GetComponent<RayfireRigid>();

                if (rigid != null)
                {
                    rigid.initialized = false;
                    rigid.Initialize();
                }

                // The next held item is the last in the list, not the neighbor of the thrown one.
                // Example: [A, B, C] holding B, throw leaves [A, C], and C (index 1) is shown.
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

    //force usage
    public void ForceThrow()
    {
        // Throws the current item unconditionally, with no input, isOverAction, tooClose or
        // transition check. It uses the same forces and layers as ThrowFood but skips the
        // Apartment save and always retags Inventory items as Equippable. ChangeInventory calls it
        // when a burger bomb is scrolled away, and currentItem must be non-null.
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        currentItem.transform.parent = null;

        Rigidbody rb = currentItem.GetComponent<Rigidbody>();

        rb.isKinematic = false;
        rb.useGravity = true;

        rb.AddForce(transform.forward * 325f);
        rb.AddForce(-transform.right * 25f);
        rb.AddForce(transform.up * 25f);
        rb.AddForce(transform.forward * motor.Velocity.sqrMagnitude * 4);

        grabSource.pitch = Random.Range(1.1f, 1.3f);
        grabSource.clip = clips[Random.Range(0, 4)];
        grabSource.Play();

        //usable changes
        if (currentItem.transform.tag == "Sandwich Topping" || currentItem.transform.tag == "Meat" || currentItem.transform.tag == "Finished Food Item")
        {
            currentItem.layer = 31;

            foreach (Transform item in currentItem.GetComponentsInChildren<Transform>())
            {
                item.gameObject.layer = 31;
            }
        }
        else
        {
            currentItem.layer = 28;

            foreach (Transform item in currentItem.GetComponentsInChildren<Transform>())
            {
                item.gameObject.layer = 28;
            }
        }

        IUsable usable = currentItem.GetComponent<IUsable>();
        if (usable != null)
        {
            usable.usable = false;
            usable.OnThrow();
            currentItem.transform.GetComponent<BoxCollider>().enabled = true;
        }


        inventory.Remove(currentItem);
        playerHud.RemoveInventory();

        // Unlike ThrowFood, burger items also go back to Equippable here, not Meat.
        if (currentItem.transform.tag == "Inventory")
        {
            currentItem.transform.tag = "Equippable";
        }

        RayfireRigid rigid = currentItem.GetComponent<RayfireRigid>();

        if (rigid != null)
        {
            rigid.initialized = false;
            rigid.Initialize();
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
    /// Takes the held item out of the hands without physics: it is unparented, removed from the
    /// list and HUD, retagged and set to layer 28, then the last remaining item is brought forward.
    /// The caller must keep its own reference, since currentItem changes.
    /// </summary>
    public void UseItem()
    {     
        // Parent cleared but Rigidbody left kinematic, so the object does not fall. The backpack
        // path then reparents and hides it.
        currentItem.transform.parent = null;       
        inventory.Remove(currentItem);
        playerHud.RemoveInventory();

        if (currentItem.transform.tag == "Inventory")
        {              
            currentItem.transform.tag = "Equippable";       
        }

        // Layer 28 is applied to the root, its children and its grandchildren only. Deeper
        // descendants keep the held layer.
        currentItem.transform.gameObject.layer = 28;

        foreach (Transform item in currentItem.transform)
        {
            foreach (Transform child in item)
            {
                child.gameObject.layer = 28;
            }
            item.gameObject.layer = 28;
        }

        // Same promotion rule as after a throw: the last entry becomes current and lerps in from
        // inventoryPosition.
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
    /// Casts 2.2 units forward past layersToIgnore. A hit updates isOverAction, and an interact
    /// press on it picks the object up (Equippable) or takes food from a source, tray or loose food
    /// item, then calls Interact. A miss clears isOverAction.
    /// </summary>
    void Raycast()
    {
        //check if over an interactable object
        if(Physics.Raycast(transform.position, transform.forward, out RaycastHit hit, 2.2f, ~layersToIgnore))
        {
            // Runs every frame there is a hit, whatever the input, so isOverAction is up to date
            // before ThrowFood checks it.
            Crosshair(hit); //update crosshair

            // Interact shares the right bumper release with the throw.
            if(inputManager.instance.GetKeyDown(KeybindingActions.Interact) || id.RightBumper.WasReleased)
            {
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;

                //modular - used for equipping items
                if (hit.collider.transform.tag == "Equippable" && !isEquipping && !isEquipFromInventory)
                {                   
                    // The inventory holds at most four items; a fifth pickup shows the localized
                    // "too many items" popup.
                    if (inventory.Count < 4) //equip only if inventory space allows it!
                    {
                        // A saved copy would be restored on load while the player carries it, so
                        // the autosave component is destroyed. Destroy takes effect at the end of
                        // the frame.
                        ES3AutoSave autoSaved = hit.transform.GetComponent<ES3AutoSave>();
                        NavMeshAgent navMeshAgent = hit.transform.GetComponent<NavMeshAgent>();

                        if(autoSaved != null)
                        {
                            Destroy(autoSaved);
                        }

                        if(navMeshAgent != null)
                        {
                            // A disabled NavMeshAgent stops moving the object, which now follows
                            // the hand.
                            navMeshAgent.enabled = false;
                        }

                        // Hides the previous held item and points itemIndex at the slot the new
                        // item gets from Add. Example: two items held gives index 2, which is
                        // where Add places the third.
                        if (inventory.Count > 0)
                        {                 
                            currentItem.SetActive(false);
                            currentItem = null;
                            itemIndex = inventory.Count;                         
                        }

                        // The tag changes from Equippable to Inventory, so the food branch below
                        // does not match the same object this frame, and ThrowFood later restores
                        // it.
                        hit.collider.transform.tag = "Inventory";
                        inventory.Add(hit.transform.gameObject);
                        playerHud.AddInventory();
                        isEquipping = true;
                        currentItem = hit.transform.gameObject;
                        // Parented beside equipPosition, so it moves with the player. LerpTimer
                        // then slides it onto equipPosition.
                        currentItem.transform.parent = equipPosition.transform.parent;

                        // Layer 29 marks the whole hierarchy as held; GetComponentsInChildren
                        // includes the root itself.
                        currentItem.layer = 29;

                        foreach (Transform item in currentItem.GetComponentsInChildren<Transform>())
                        {
                            item.gameObject.layer = 29;
                        }

                        // Kinematic with no gravity, so physics does not pull it out of the hand;
                        // ThrowFood reverses both.
                        Rigidbody rb = currentItem.GetComponent<Rigidbody>();
                        rb.isKinematic = true;
                        rb.useGravity = false;
                        grabSource.pitch = Random.Range(1.1f, 1.3f);
                        grabSource.clip = clips[Random.Range(0, 4)];
                        grabSource.Play();

                        //usable changes
                        IUsable usable = hit.collider.transform.GetComponent<IUsable>();
                        // IUsable items become usable and get their equip callback, and their
                        // BoxCollider is disabled so the held item does not collide or block the
                        // ray.
                        if (usable != null)
                        {
                            usable.usable = true;
                            usable.OnEquip();
                            hit.transform.GetComponent<BoxCollider>().enabled = false;
                        }
                    }
                    else
                    {
                        // Shown when all four slots are full; the object stays where it is.
                        switch (progressManager.instance.language)
                        {
                            case "English":
                                UtilityScript.ContextPopup("Inventory", "You have too many items!");
                                break;
                            case "Spanish":
                                UtilityScript.ContextPopup("Inventario", "Tienes demasiados objetos.");
                                break;
                            case "Portuguese":
                                UtilityScript.ContextPopup("Inventário", "Você tem muitos itens");
                                break;
                            case "Russian":
                                UtilityScript.ContextPopup("Инвентарь", "У вас слишком много предметов.");
                                break;
                            case "French":
                                UtilityScript.ContextPopup("Inventaire", "Tu as trop d'objets en ta possession");
                                break;
                            case "Turkish":
                                UtilityScript.ContextPopup("Stok", "Çok fazla nesneye sahipsin");
                                break;
                            case "Simplified Chinese":
                                UtilityScript.ContextPopup("物品栏", "身上东西太多了");
                                break;
                            case "Traditional Chinese":
                                UtilityScript.ContextPopup("庫存", "你的東西太多");
                                break;
                            case "Korean":
                                UtilityScript.ContextPopup("소지품", "아이템이 너무 많습니다.");
                                break;
                            case "Japanese":
                                UtilityScript.ContextPopup("所持品", "アイテムがいっぱいです");
                                break;
                            case "Italian":
                                UtilityScript.ContextPopup("Inventario", "Hai troppi oggetti");
                                break;
                            case "German":
                                UtilityScript.ContextPopup("Inventar", "Du trägst zu viele Gegenstände mit dir herum.");
                                break;
                            case "Polish":
                                UtilityScript.ContextPopup("Ekwipunek", "Masz za dużo przedmiotów.");
                                break;
                        }
                    }
                }

                //used for equipping items from trays and sources with complete burgers in them!
                if (hit.transform.tag == "FoodSource" || hit.transform.tag == "Hot Tray" || hit.transform.tag == "Sandwich Topping" || hit.transform.tag == "Meat" || hit.transform.tag == "Finished Food Item" || hit.transform.tag == "Crafted Item")
                {
                    // These tags all mean food-like sources, and the transition check keeps one
                    // pickup from overlapping another.
                    if (!isEquipping && !isEquipFromInventory)
                    {                        
                        // Same four-item limit as the Equippable branch.
                        if (inventory.Count < 4) //equip only if inventory space allows it!
                        {
                            ES3AutoSave autoSaved = hit.transform.GetComponent<ES3AutoSave>();

                            if (autoSaved != null)
                            {
                                Destroy(autoSaved);
                            }

                            // itemIndex is set to the old count, which is the index the new item
                            // gets from Add below.
                            if (inventory.Count > 0)
                            {
                                currentItem.SetActive(false);                           
                                itemIndex = inventory.Count;
                            }

                            // temp starts empty and is set on the branches that produce an item.
                            // If a Hot Tray has no nuggets or fries left, it stays null and
                            // nothing is equipped.
                            GameObject temp = null;

                            // A FoodSource keeps the source and spawns a fresh item from
                            // Resources/Food named after its food field, so that prefab must exist
                            // under that exact name.
                            if(hit.transform.tag == "FoodSource")
                            {
                                // Spawned at the source's position, so the pickup lerp starts from
                                // the source.
                                temp = Instantiate((GameObject)Resources.Load("Food/" + hit.transform.GetComponent<foodSourceScript>().food.name), hit.transform.position, Quaternion.identity);
                                temp.name = temp.name.Replace("(Clone)", "");
                                
                                // Burger bombs and keypad hackers from a source come out usable at
                                // once.
                                if(temp.transform.GetComponent<burgerBombScript>() != null)
                                {
                                    temp.transform.GetComponent<burgerBombScript>().usable = true;
                                }

                                if (temp.transform.GetComponent<keypadHackerScript>() != null)
                                {                                  
                                    temp.transform.GetComponent<keypadHackerScript>().usable = true;
                                }
                            }
                            else if(hit.transform.tag == "Hot Tray")
                            {
                                // A Hot Tray is told apart by its collider object's name. Each
                                // collection hands out one item only while its count is above
                                // zero.
                                if(hit.transform.name == "Nug Collection")
                                {
                                    // The count is read from the hotTrayScript above the hit
                                    // object, while TakeItem below goes through
                                    // hotTrayScript.instance.
                                    if (hit.transform.GetComponentInParent<hotTrayScript>().nugIndex > 0)
                                    {
                                        temp = Instantiate((GameObject)Resources.Load("Food/Salmon Nuggets"), hit.transform.position, Quaternion.identity);
                                        // TakeItem is called after the spawn with the string key
                                        // "nugs" or "fries".
                                        hotTrayScript.instance.TakeItem("nugs");
                                    }
                                }
                                else if(hit.transform.name == "Fry Collection")
                                {
                                    if (hit.transform.GetComponentInParent<hotTrayScript>().fryIndex > 0)
                                    {
                                        temp = Instantiate((GameObject)Resources.Load("Food/Fries"), hit.transform.position, Quaternion.identity);
                                        hotTrayScript.instance.TakeItem("fries");
                                    }
                                }
                            }
                            else
                            {
                                // Loose toppings, meat, finished food and crafted items are picked
                                // up as they are, with no copy made.
                                temp = hit.transform.gameObject;
                            }

                            // An empty tray gives no item: the previous item is shown again, its
                            // index restored, the tray's Interact still runs, and the method
                            // returns.
                            if (temp == null)
                            {
                                if (inventory.Count > 0)
                                {
                                    currentItem.SetActive(true);
                                    // IndexOf finds the slot again, since itemIndex was set to
                                    // Count above.
                                    itemIndex = inventory.IndexOf(currentItem);
                                }
                                Interact(hit);
                                return;
                            }

                            // From here the path matches the Equippable pickup, except the object
                            // keeps its own tag.
                            inventory.Add(temp);
                            playerHud.AddInventory();
                            isEquipping = true;
                            currentItem = temp;
                            currentItem.transform.parent = equipPosition.transform.parent;
                            currentItem.layer = 29;

                            foreach (Transform item in currentItem.GetComponentsInChildren<Transform>())
                            {
                                item.gameObject.layer = 29;
                            }

                            Rigidbody rb = currentItem.GetComponent<Rigidbody>();
                            rb.isKinematic = true;
                            rb.useGravity = false;
                            grabSource.pitch = Random.Range(1.1f, 1.3f);
                            grabSource.clip = clips[Random.Range(0, 4)];
                            grabSource.Play();

                            // Only an unrenamed clone called "Food Tray(Clone)" is matched. A tray
                            // being carried has canTakeFood cleared.
                            if (currentItem.transform.name == "Food Tray(Clone)")
                            {
                                currentItem.transform.GetComponent<foodTrayScript>().canTakeFood = false;
                            }

                            //usable changes
                            IUsable usable = hit.collider.transform.GetComponent<IUsable>();
                            // The IUsable is looked up on the hit collider, so for spawned food
                            // this is the source's component, not the new item's.
                            if (usable != null)
                            {
                                usable.usable = true;
                                usable.OnEquip();
                                hit.transform.GetComponent<BoxCollider>().enabled = false;
                            }
                        }
                        else
                        {
                            switch (progressManager.instance.language)
                            {
                                case "English":
                                    UtilityScript.ContextPopup("Inventory", "You have too many items!");
                                    break;
                                case "Spanish":
                                    UtilityScript.ContextPopup("Inventario", "Tienes demasiados objetos.");
                                    break;
                                case "Portuguese":
                                    UtilityScript.ContextPopup("Inventário", "Você tem muitos itens");
                                    break;
                                case "Russian":
                                    UtilityScript.ContextPopup("Инвентарь", "У вас слишком много предметов.");
                                    break;
                                case "French":
                                    UtilityScript.ContextPopup("Inventaire", "Tu as trop d'objets en ta possession");
                                    break;
                                case "Turkish":
                                    UtilityScript.ContextPopup("Stok", "Çok fazla nesneye sahipsin");
                                    break;
                                case "Simplified Chinese":
                                    UtilityScript.ContextPopup("物品栏", "身上东西太多了");
                                    break;
                                case "Traditional Chinese":
                                    UtilityScript.ContextPopup("庫存", "你的東西太多");
                                    break;
                                case "Korean":
                                    UtilityScript.ContextPopup("소지품", "아이템이 너무 많습니다.");
                                    break;
                                case "Japanese":
                                    UtilityScript.ContextPopup("所持品", "アイテムがいっぱいです");
                                    break;
                                case "Italian":
                                    UtilityScript.ContextPopup("Inventario", "Hai troppi oggetti");
                                    break;
                                case "German":
                                    UtilityScript.ContextPopup("Inventar", "Du trägst zu viele Gegenstände mit dir herum.");
                                    break;
                                case "Polish":
                                    UtilityScript.ContextPopup("Ekwipunek", "Masz za dużo przedmiotów.");
                                    break;
                            }
                        }
                    }
                }

              
                // Runs after any pickup attempt, so every interact press on a hit also triggers
                // the object's IInteractive, if it has one.
                Interact(hit);
            }
        }
        else
        {
            // Nothing hit within 2.2 units, so the crosshair goes back to hollow and throwing is
            // allowed again.
            isOverAction = false;
        }
    }

    /// <summary>
    /// A 0.7-unit forward ray, run every frame, sets tooClose, which ThrowFood checks to refuse
    /// throws into a nearby surface.
    /// </summary>
    public void ItemTooCloseToThrow()
    {
        if(Physics.Raycast(transform.position, transform.forward, out RaycastHit hit, .7f, ~layersToIgnore))
        {
            tooClose = true;
        }
        else
        {
            tooClose = false;
        }
    }

    /// <summary>
    /// Moves and turns the item toward equipPosition by a share of the remaining gap each frame. At
    /// 60 fps the factor is 0.4, so after 12 frames (0.2 s) about 0.2% of the gap is left. Below 24
    /// fps the factor passes 1, and Lerp and Slerp clamp it, so the item snaps.
    /// </summary>
    void ItemLerp(GameObject item)
    {
        item.transform.position = Vector3.Lerp(item.transform.position, equipPosition.transform.position, Time.deltaTime * 24);
        item.transform.rotation = Quaternion.Slerp(item.transform.rotation, equipPosition.transform.rotation, Time.deltaTime * 24);    
    }

    /// <summary>
    /// Eases the manual toward the hand position while equipManual is set and back to the stow
    /// position otherwise, at the same rate as the item lerps.
    /// </summary>
    void ManualLerp()
    {
        if(equipManual)
        {
            employeeManual.transform.position = Vector3.Lerp(employeeManual.transform.position, manualEquipPos.position, Time.deltaTime * 24);
            employeeManual.transform.rotation = Quaternion.Slerp(employeeManual.transform.rotation, manualEquipPos.rotation, Time.deltaTime * 24);
        }

        if(!equipManual)
        {
            employeeManual.transform.position = Vector3.Lerp(employeeManual.transform.position, manualUnequipPos.position, Time.deltaTime * 24);
            employeeManual.transform.rotation = Quaternion.Slerp(employeeManual.transform.rotation, manualUnequipPos.rotation, Time.deltaTime * 24);
        }
    }

    //modular - used for equipping
    void InventoryLerp()
    {
        // Position only: a swapped-in item keeps its own rotation.
        currentItem.transform.position = Vector3.Lerp(currentItem.transform.position, equipPosition.transform.position, Time.deltaTime * 24);  
    }

    /// <summary>
    /// Sets isOverAction from the hit collider's object. The ICrosshair check runs second, so its
    /// result is the one kept: isOverAction ends true exactly when the object has an ICrosshair.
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
    /// Calls Interact on the hit collider's IInteractive, if it has one.
    /// </summary>
    void Interact(RaycastHit hit)
    {
        IInteractive interActable = hit.collider.transform.GetComponent<IInteractive>();
        if (interActable != null)
        {
            interActable.Interact();
        }
    }

    /// <summary>
    /// With empty hands the full crosshair shows while over an action and the hollow one otherwise.
    /// While an item is held, neither branch runs, so the crosshair and the tick flag stay as they
    /// were.
    /// </summary>
    void CrossHairCheck()
    {
        if(isOverAction && currentItem == null)
        {
            hollowCrosshair.enabled = false;
            fullCrosshair.enabled = true;

            // The tick plays once each time the ray moves onto an action, not every frame.
            if(!hasTicked)
            {
                hasTicked = true;
                tick.Play();
            }
        }
        else if(currentItem == null)
        {
            // hasTicked resets here, so the next action target ticks again.
            hollowCrosshair.enabled = true;
            fullCrosshair.enabled = false;
            hasTicked = false;
        }
    }
    
    /// <summary>
    /// Puts g into the hands like a raycast Equippable pickup: it hides the previous item, adds g,
    /// starts the pickup lerp and makes it kinematic. It skips the autosave and NavMeshAgent
    /// handling and, at four items, does nothing without a popup.
    /// </summary>
    public void ForceEquip(GameObject g)
    {      
        if (inventory.Count < 4) //equip only if inventory space allows it!
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;

            // Same index rule as a pickup: itemIndex becomes the slot g is about to take.
            if (inventory.Count > 0)
            {
                currentItem.SetActive(false);
                currentItem = null;
                itemIndex = inventory.Count;
            }

            // Tagged as Inventory so ThrowFood restores it to Equippable or Meat when thrown.
            g.transform.tag = "Inventory";
            inventory.Add(g);
            playerHud.AddInventory();
            isEquipping = true;
            currentItem = g;
            currentItem.transform.parent = equipPosition.transform.parent;

            if (currentItem.transform.GetComponent<cook_BurgerScript>() != null)
            {
                currentItem.layer = 31;
            }
            else
            {
                currentItem.layer = 29;
            }

            foreach (Transform item in currentItem.GetComponentsInChildren<Transform>())
            {
                item.gameObject.layer = 29;
            }

            // g must have a Rigidbody, since it is frozen here without a null check.
            Rigidbody rb = currentItem.GetComponent<Rigidbody>();
            rb.isKinematic = true;
            rb.useGravity = false;
            grabSource.pitch = Random.Range(1.1f, 1.3f);
            grabSource.clip = clips[Random.Range(0, 4)];
            grabSource.Play();

            //usable changes
            IUsable usable = g.transform.GetComponent<IUsable>();
            // IUsable objects need a BoxCollider, which is disabled while held.
            if (usable != null)
            {
                usable.usable = true;
                usable.OnEquip();
                g.transform.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }
}
