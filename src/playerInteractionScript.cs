using UnityEngine;
using UnityEngine.UI;
using KinematicCharacterController;

/// <summary>
/// Per-frame driver for the player's hands. It grabs, rotates and throws one held item and slides
/// the employee manual in and out. The fields hasItem and currentItem are set together on pickup
/// and cleared together on a throw.
/// </summary>
public class playerInteractionScript : MonoBehaviour
{
    [SerializeField] private GameObject currentItem; // may value changes to auto-invokables in the future
    [SerializeField] private GameObject equipPosition; // where to place the item once grabbed
    public bool hasItem;
    private bool isEquipping;
    /// <summary>
    /// The Mem fields keep the starting duration, so each timer can be reset to it after counting
    /// down.
    /// </summary>
    private float lerpTime; private float lerpTimeMem;
    private float manualLerpTime; private float manualLerpTimeMem;

    [SerializeField] private AudioSource grabSource;
    [SerializeField] private AudioClip[] clips;

    [SerializeField] private LayerMask layersToIgnore;

    public Image hollowCrosshair; // may changed to dynamic crosshair or world icons in the future
    public Image fullCrosshair; // apon raycast over interactible, crosshairs swap
    private bool isOverAction;
    private bool tooClose;

    [SerializeField] private KinematicCharacterMotor motor; // holds player velocity

    /// <summary>
    /// equipManual is the target state (open or closed). isEquippingManual is true only while the
    /// 0.4 s slide toward that state runs.
    /// </summary>
    private bool equipManual;
    private bool isEquippingManual;
    private Transform manualEquipPos;
    private Transform manualUnequipPos;
    private GameObject employeeManual;
    private employeeManualScript ems;

    // Start is called before the first frame update

    /// <summary>
    /// Called by the engine on startup. Initializes some non-component variables and timers for usage later.
    /// Also grabs a bunch of gameObject/components that are being used in the scene.
    /// </summary>
    private void Start()
    {
        // Each equip slide lasts 0.4 s. At 60 fps the item moves 20% of the remaining gap per
        // frame, so after 24 frames about 0.8^24 ≈ 0.5% of the gap is left.
        lerpTime = .4f;
        lerpTimeMem = lerpTime;
        manualLerpTime = .4f;
        manualLerpTimeMem = manualLerpTime;

        grabSource = GetComponent<AudioSource>();

        // GameObject.Find only sees active objects and returns null on no match. These names must
        // exist and be active at startup, or the GetComponent calls throw.
        hollowCrosshair = GameObject.Find("Hollow Crosshair").GetComponent<Image>();
        fullCrosshair = GameObject.Find("Full Crosshair").GetComponent<Image>();
        hollowCrosshair.enabled = true;
        fullCrosshair.enabled = false;

        manualEquipPos = GameObject.Find("Left Hand Position").transform;
        manualUnequipPos = GameObject.Find("Left Hand Unequip Position").transform;
        employeeManual = GameObject.Find("Employee Manual Anchor");
        ems = GameObject.Find("Employee Manual").GetComponent<employeeManualScript>();
    }

    /// <summary>
    /// Called by the engine once per frame. 
    /// Primed with two timer methods for lerp and manual lerp timers. Lerping is used to smoothly transition certain game objects.
    /// Raycast is a Unity componet used to allow players to interact with the cursor on game objects with specific tags.
    /// Also handles item equip/rotate/throw on-hit checks and employee manual equip.
    /// </summary>
    private void Update()
    {
        // Order matters. The timers advance running slides before Raycast may start a new one.
        // ItemTooCloseToThrow runs after Raycast, so a throw attempted inside Raycast uses last
        // frame's tooClose. ThrowFood may run twice in a frame; the second call finds currentItem
        // null and does nothing.
        LerpTimer();
        ManualTimer();
        Raycast();
        RotateHeldItem();
        ItemTooCloseToThrow();
        ThrowFood();
        EquipManual();
    }

    /// <summary>
    /// If statement that checks if the player is holding an interactible, the q key is pressed, the player isn't equipping a new item, and if the player has an item.
    /// This method ensures that we aren't checking for movement and rotation on any item we don't have in our hands.
    /// If the player has an item and presses q at the correct time, we rotate it along its local Y axis by 90 degrees while also playing a grab noise.
    /// </summary>
    private void RotateHeldItem()
    {
        // Rotation is blocked during the equip slide because ItemLerp keeps slerping toward
        // equipPosition's rotation and would undo the turn.
        if(currentItem != null && Input.GetKeyDown(KeyCode.Q) && !isEquipping && hasItem)
        {
            currentItem.transform.Rotate(0, 90, 0);
            grabSource.pitch = Random.Range(1.1f, 1.3f);
            // Random.Range with ints excludes the upper bound, so this picks clips 0 to 3. The
            // clips array needs at least four entries.
            grabSource.clip = clips[Random.Range(0, 4)];
            grabSource.Play();
        }
    }

    /// <summary>
    /// If statement that checks if the player is equipping an item. If they are we start a timer that will smoothly transition the 
    /// item's position and rotation to the equip postion, effectively locking the item in their hand.
    /// </summary>
    private void LerpTimer()
    {
        if(isEquipping == true)
        {
            // After about 0.4 s the timer is restored, so the next equip gets the full duration
            // again.
            lerpTime -= Time.deltaTime;
            ItemLerp(currentItem);

            if(lerpTime <= 0)
            {
                lerpTime = lerpTimeMem;
                isEquipping = false;
            }
        }
    }

    /// <summary>
    /// If statement that checks if the player is equipping the manual.
    /// This timer serves the same purpose as the item lerp timer, transitioning to the manual locations instead.
    /// </summary>
    private void ManualTimer()
    {
        if (isEquippingManual == true)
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
    /// If statement that checks to see if the player is not equipping an item, has one in their hands, and presses the throw food input.
    /// This then throws the item in the direction the player is facing, while also taking account for the player's velocity so they don't move too quickly and miss a throw.
    /// The item is made non-kinematic and given gravity before it is thrown.
    /// This method then checks the tag of the item it is throwng, so it can set the layer property of the object and its children accordingly.
    /// The last thing this method does is call the item's IUsable script to set the Useable property to false, notify it of the throw and re-enable its box collider.
    /// </summary>
    private void ThrowFood()
    {
        // E both picks up (in Raycast) and throws. A pickup sets isEquipping earlier in the frame,
        // which stops the same key press from throwing the item straight back out.
        if(currentItem != null && Input.GetKeyDown(KeyCode.E) == true && isEquipping == false && hasItem == true && tooClose == false)
        {
            // The item is unparented first, so it stops following the player before physics take
            // over.
            currentItem.transform.parent = null;
            Rigidbody rb = currentItem.GetComponent<Rigidbody>();
            rb.isKinematic = false;
            rb.useGravity = true;
            // The base push is 325 forward, with 25 up and 25 to the left.
            rb.AddForce(transform.forward * 325 + (-transform.right) * 25 + transform.up * 25);
            // The extra forward push grows with squared speed, so a moving player's throw keeps
            // up. For example, 5 units/s gives 25 * 4 = 100 on top of the 325.
            rb.AddForce((transform.forward) * motor.Velocity.sqrMagnitude * 4);

            grabSource.pitch = Random.Range(1.1f, 1.3f);
            grabSource.clip = clips[Random.Range(0, 4)];
            grabSource.Play();

            // Food tags go to layer 31 and everything else to 28. Every active descendant is
            // relayered too, so no part keeps the layer it was given on pickup.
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

            // The box collider is disabled on equip only for IUsable items, so it is re-enabled
            // only for those. Such items must carry a BoxCollider or this throws.
            IUsable itemUse;
            itemUse = currentItem.GetComponent<IUsable>();
            if (itemUse != null)
            {
                itemUse.usable = false;
                itemUse.OnThrow();
                currentItem.transform.GetComponent<BoxCollider>().enabled = true;
            }

            // ManualThrow repeats this whole sequence and has to stay in step with it.
            currentItem = null;
            hasItem = false;

        }
    }

    /// <summary>
    /// This method is the same as the throw method, but is called when the employee manual is toggled instead of by the throw input.
    /// This makes it so that the item that the player was holding is thrown away (can't have the manual up and hold/throw an item).
    /// </summary>
    private void ManualThrow()
    {
        // Same as ThrowFood without the key and isEquipping checks. EquipManual calls it only
        // while isEquipping is false. tooClose still blocks it.
        if (currentItem != null && hasItem == true && tooClose == false)
        {
            currentItem.transform.parent = null;
            Rigidbody rb = currentItem.GetComponent<Rigidbody>();
            rb.isKinematic = false;
            rb.useGravity = true;
            rb.AddForce(transform.forward * 325 + (-transform.right) * 25 + transform.up * 25);
            rb.AddForce((transform.forward) * motor.Velocity.sqrMagnitude * 4);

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

            IUsable itemUse;
            itemUse = currentItem.GetComponent<IUsable>();
            if (itemUse != null)
            {
                itemUse.usable = false;
                itemUse.OnThrow();
                currentItem.transform.GetComponent<BoxCollider>().enabled = true;
            }

            currentItem = null;
            hasItem = false;

        }
    }

    /// <summary>
    /// This method uses Unity's raycast to see if the player is currently pointing at an interactible with the crosshair.
    /// The current logic for this raycast detects for if it hits an object with the tag Equippable, Sandwich Topping, Meat, and/or Finished Food Item.
    /// Upon a successful hit, I then check if the player has an item in their hands or the manual out. If they do, the method exits out, if not the player then equips the item I've hit.
    /// Equipping an item is standard fare; I parent the object to the equip position's parent, change its layer and that of its children,
    /// make it kinematic without gravity, play a sound, and set the held item equal to the item in the raycast.
    /// A food source spawns a new item of its food at its position and equips it.
    /// A hot tray does the same for its fry or nug collection, but only while that collection still has food in it.
    /// Finally, the hit object is given the chance to react if it is interactive.
    /// If this method doesn't hit anything, it tries a throw and shows the hollow crosshair instead of the full one.
    /// </summary>
    private void Raycast()
    {
        RaycastHit hit;

        // Reach is 3 units. The mask is inverted, so the ray passes through every layer in
        // layersToIgnore.
        if (Physics.Raycast(transform.position, transform.forward, out hit, 3.0f, ~layersToIgnore))
        {
            Crosshair(hit);
            if (Input.GetKeyDown(KeyCode.E))
            {
                // For these tags, holding something or having the manual up returns early. That
                // also skips Interact.
                if (hit.transform.tag == "Equippable" || hit.transform.tag == "Sandwich Topping" || hit.transform.tag == "Meat" || hit.transform.tag == "Finished Food Item")
                {
                    if (hasItem == false && !equipManual)
                    {
                        IUsable itemUse;
                        if (isEquipping == false)
                        {
                            hasItem = true;
                            isEquipping = true;
                            currentItem = hit.transform.gameObject;
                            // The item is parented to the equip point's parent, not the point
                            // itself. ItemLerp can then move it onto equipPosition while both
                            // follow the player.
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

                            // Only a spawned tray is matched, by the exact "(Clone)" name Unity
                            // gives an instantiated copy.
                            if (currentItem.transform.name == "Food Tray(Clone)")
                            {
                                currentItem.transform.GetComponent<foodTrayScript>().canTakeFood = false;
                            }
                        }

                        itemUse = hit.transform.GetComponent<IUsable>();
                        if (itemUse != null)
                        {
                            itemUse.usable = true;
                            itemUse.OnEquip();
                            // ThrowFood and ManualThrow turn this collider back on.
                            hit.transform.GetComponent<BoxCollider>().enabled = false;
                        }
                    }
                    else
                    {
                        return;
                    }
                }

                // A food source spawns a fresh copy instead of handing over itself. The prefab is
                // loaded from Resources/Food by the food's name, so a name with no matching prefab
                // makes Instantiate throw.
                if (hit.transform.tag == "FoodSource" && isEquipping == false && hasItem == false && !equipManual)
                {
                    var foodItem = Instantiate((GameObject)Resources.Load("Food/" + hit.transform.GetComponent<foodSourceScript>().food.name), hit.transform.position, Quaternion.identity);
                    hit.transform.GetComponent<AudioSource>().Play();
                    isEquipping = true;
                    currentItem = foodItem;
                    currentItem.transform.parent = equipPosition.transform.parent;
                    currentItem.layer = 29;
                    // Iterating a Transform covers direct children only, so deeper descendants
                    // keep their prefab layer.
                    foreach (Transform child in currentItem.transform)
                    {
                        child.gameObject.layer = 29;
                    }
                    Rigidbody rb = currentItem.GetComponent<Rigidbody>();
                    rb.isKinematic = true;
                    rb.useGravity = false; ;
                    hasItem = true;

                    grabSource.pitch = Random.Range(1.1f, 1.3f);
                    grabSource.clip = clips[Random.Range(0, 4)];
                    grabSource.Play();
                }

                // GetComponentInParent checks the hit object itself before its ancestors.
                if (hit.transform.tag == "Hot Tray" && isEquipping == false && hasItem == false && !equipManual)
                {
                    hotTrayScript hotTray = hit.transform.GetComponentInParent<hotTrayScript>();
                    // An index of 0 gives nothing. TakeItem is called only after a successful
                    // spawn.
                    if (hit.transform.name == "Fry Collection" && hotTray.fryIndex > 0)
                    {
                        var foodItem = Instantiate((GameObject)Resources.Load("Food/" + hit.transform.GetComponent<hotTrayCollectionScript>().food.name), hit.transform.position, Quaternion.identity);
                        hit.transform.GetComponent<AudioSource>().Play();
                        isEquipping = true;
                        currentItem = foodItem;
                        currentItem.transform.parent = equipPosition.transform.parent;
                        currentItem.layer = 29;
                        foreach (Transform child in currentItem.transform)
                        {
                            child.gameObject.layer = 29;
                        }
                        Rigidbody rb = currentItem.GetComponent<Rigidbody>();
                        rb.isKinematic = true;
                        rb.useGravity = false; ;
                        hasItem = true;

                        grabSource.pitch = Random.Range(1.1f, 1.3f);
                        grabSource.clip = clips[Random.Range(0, 4)];
                        grabSource.Play();

                        hotTray.TakeItem("fries");
                    }

                    if (hit.transform.name == "Nug Collection" && hotTray.nugIndex > 0 && hasItem == false)
                    {
                        var foodItem = Instantiate((GameObject)Resources.Load("Food/" + hit.transform.GetComponent<hotTrayCollectionScript>().food.name), hit.transform.position, Quaternion.identity);
                        hit.transform.GetComponent<AudioSource>().Play();
                        isEquipping = true;
                        currentItem = foodItem;
                        currentItem.transform.parent = equipPosition.transform.parent;
                        currentItem.layer = 29;
                        foreach (Transform child in currentItem.transform)
                        {
                            child.gameObject.layer = 29;
                        }
                        Rigidbody rb = currentItem.GetComponent<Rigidbody>();
                        rb.isKinematic = true;
                        rb.useGravity = false; ;
                        hasItem = true;

                        grabSource.pitch = Random.Range(1.1f, 1.3f);
                        grabSource.clip = clips[Random.Range(0, 4)];
                        grabSource.Play();

                        hotTray.TakeItem("nugs");
                    }
                }

                // Runs on every E press that hits something, after any pickup or spawn above,
                // unless the early return was taken.
                Interact(hit);
            }
        }
        else
        {
            // On a miss, E throws. The crosshair is reset here because Crosshair only runs on a
            // hit.
            ThrowFood();
            hollowCrosshair.enabled = true;
            fullCrosshair.enabled = false;
        }
    }

    /// <summary>
    /// This method locks the player from throwing something if an item is too close to their body.
    /// This method acts similiarly to the raycast method, but with a shortened ray, made to look for anything within tight range of the player.
    /// After detecting that the player isn't too close, they are able to throw an item, otherwise that action is locked.
    /// </summary>
    public void ItemTooCloseToThrow()
    {
        RaycastHit hit;

        // Anything not ignored within 0.7 units ahead, well inside the 3-unit reach, blocks
        // throwing.
        if (Physics.Raycast(transform.position, transform.forward, out hit, .7f, ~layersToIgnore))
        {
            tooClose = true;

            return;
        }

        tooClose = false;
    }

    /// <summary>
    /// This method handles the locking of the equipped item to the player's transform, so if the equip transform moves the item moves along with it.
    /// This method handles position and rotational lerping.
    /// </summary>
    /// <param name="item"></param> The item the player is holding
    private void ItemLerp(GameObject item)
    {
        // This smoothing depends on frame rate. Each frame covers deltaTime * 12 of the remaining
        // gap, for example 20% at 60 fps. Lerp clamps the factor at 1 once deltaTime reaches 1/12
        // s.
        item.transform.position = Vector3.Lerp(item.transform.position, equipPosition.transform.position, Time.deltaTime * 12f);
        item.transform.rotation = Quaternion.Slerp(item.transform.rotation, equipPosition.transform.rotation, Time.deltaTime * 12f);
    }

    /// <summary>
    /// This method lerps the employee manual from a hidden position to a held position, as well as handles the opposite.
    /// </summary>
    private void ManualLerp()
    {
        // equipManual is flipped before the slide starts, so this already reads the new target.
        if(equipManual) // checks if equip state.
        {
            employeeManual.transform.position = Vector3.Lerp(employeeManual.transform.position, manualEquipPos.position, Time.deltaTime * 12f);
            employeeManual.transform.rotation = Quaternion.Slerp(employeeManual.transform.rotation, manualEquipPos.rotation, Time.deltaTime * 12f);
        }
        if(!equipManual) // else un equip state
        {
            employeeManual.transform.position = Vector3.Lerp(employeeManual.transform.position, manualUnequipPos.position, Time.deltaTime * 12f);
            employeeManual.transform.rotation = Quaternion.Slerp(employeeManual.transform.rotation, manualUnequipPos.rotation, Time.deltaTime * 12f);
        }
    }

    /// <summary>
    /// A sort of fork method that checks what the current ray hit on an IInteractive script level, executing the method the hit object has if so.
    /// If not IInteractive, we exit with a needed bool.
    /// </summary>
    /// <param name="hit"></param> The current ray this is called with.
    private void Interact(RaycastHit hit)
    {
        // isOverAction is cleared either way. Crosshair sets it again on the next hit.
        IInteractive interObj = hit.transform.GetComponent<IInteractive>();
        if (interObj == null)
        {
            isOverAction = false;
            return;
        }

        isOverAction = false;
        interObj.Interact();
    }

    /// <summary>
    /// A simple comparison method used to swap the hollow crosshair for the full one when the player looks at an object with a crosshair script.
    /// </summary>
    /// <param name="hit"></param> The current ray this is called with.
    private void Crosshair(RaycastHit hit)
    {
        // ICrosshair alone decides the full crosshair. An object can show it without being
        // IInteractive.
        if(hit.transform.GetComponent<ICrosshair>() == null)
        {
            isOverAction = false;
        }
        else
        {
            isOverAction = true;
        }

        if(isOverAction)
        {
            hollowCrosshair.enabled = false;
            fullCrosshair.enabled = true;
        }
        if (!isOverAction)
        {
            hollowCrosshair.enabled = true;
            fullCrosshair.enabled = false;
        }
    }


    /// <summary>
    /// A method that checks for a player press of the tab input.
    /// If the player is not currently equipping the employee manual and they are NOT equipping an item, they will be able to equip this item.
    /// The method also handles tab rendering of the player's money, especially when checking for .5 values so cents aren't abandoned.
    /// We also bool set the ability to check values on this item, as well as playing a random equip noise.
    /// </summary>
    private void EquipManual()
    {
        // The manual cannot toggle while its own slide or an item's equip slide runs. The press
        // flips the target state immediately.
        if(Input.GetKeyDown(KeyCode.Tab) && !isEquippingManual && !isEquipping)
        {
            equipManual = !equipManual;
            // Opening or closing the manual throws any held item through ManualThrow.
            if(hasItem)
            {
                ManualThrow();
            }

            isEquippingManual = true;

            grabSource.pitch = Random.Range(1.1f, 1.3f);
            grabSource.clip = clips[Random.Range(0, 4)];
            grabSource.Play();

            // Find only sees active objects, so this label must be active when Tab is pressed.
            Text tabMoney = GameObject.Find("Current Money Amount").GetComponent<Text>();
            tabMoney.text = "$" + FileBasedPrefs.GetFloat("Money", 0).ToString();
            // float.ToString drops trailing zeros. 12.5 prints as "12.5" and becomes "$12.50",
            // while 12.25 and 12 stay "$12.25" and "$12".
            if(tabMoney.text.EndsWith(".5"))
            {
                tabMoney.text = tabMoney.text + "0";
            }

            if (equipManual)
            {
                ems.usable = true;
            }
            if(!equipManual)
            {
                ems.usable = false;
            }

            // isEquipping is false here, so this only makes the next pickup start from the full
            // 0.4 s.
            lerpTime = lerpTimeMem;
        }
    }
}
