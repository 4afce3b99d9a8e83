/*
 * Runs one restaurant shift from start to end. Awake and Start read saved flags and pick the shift
 * length for the current day. OpenRestaurant checks that the player has clocked in, then starts
 * coroutines for customers, the shift timer and malfunctions. When ShiftTime counts down to zero
 * it calls CloseRestaurant, which sends customers away, pays the player through DailyCalculation
 * and advances the day. While the restaurant is open, GenerateOrder and GenerateDriveThruOrder
 * fill the order lists shown on the register screens, and ToggleEvilFarm runs the EvilFarm
 * coroutine to lock the building down (closing it and pausing the timer) and to restore it. Other
 * scripts reach all of this through the static instance, and flags such as isOpen, hasWorked,
 * isEvilFarm and lastSandwich are shared by these paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Rendering;
using GameManagement;
using InControl;



public class burgerFarmManager : baseSimulation, ISimulation
{
    /// <summary>
    /// Singleton reference set in Awake. Other scripts read this manager's state and call its
    /// methods through it, so a scene should hold only one manager.
    /// </summary>
    public static burgerFarmManager instance;
    /// <summary>
    /// Set from the saved EndlessMode pref in Awake, before Start reads it to call
    /// EndlessModeToggle and to raise the shift timer.
    /// </summary>
    public bool EndlessMode;

    /// <summary>
    /// Gates customer spawning in CustomerLoop and line movement in MoveAllCustomersUp.
    /// OpenRestaurant and leaving lockdown set it; CloseRestaurant and entering lockdown clear it.
    /// </summary>
    public bool isOpen = false;
    /// <summary>
    /// In this class it is only ever set to true, when CustomerLoop spawns a walk-in customer.
    /// </summary>
    public bool hasCustomer = false;

    public int ordersCompleted = 0;

    /// <summary>
    /// Local copy of progressManager's worked-today flag. Once it is true, OpenRestaurant refuses
    /// to start another shift and shows the go-home popup.
    /// </summary>
    bool hasWorked = false;

    [SerializeField] GameObject basementWater;

    [SerializeField] GameObject shiftWall;

    public int hasDrained;

    /// <summary>
    /// Spawn points for walk-ins. GenerateCustomer picks one at random, and OpenRestaurant uses the
    /// first one for the ghost, so the array must not be empty.
    /// </summary>
    [SerializeField] GameObject[] customerSpawnPositions;


    [SerializeField] public GameObject[] linePositions;

    /// <summary>
    /// dailyInfractions, declared just below, is compared against thresholds based on customer
    /// count in DailyCalculation, which decide both pass or fail and the bonus.
    /// </summary>
    [Header("Primary Information")]

    [SerializeField] public int dailyInfractions = 0;

    /// <summary>
    /// Takings for the day. DailyCalculation pays 15 percent of it as wage, plus 25 percent as a
    /// bonus when infractions stay within the higher threshold.
    /// </summary>
    [SerializeField] public int dailyMoneyTotal = 0;

    /// <summary>
    /// Base for both infraction thresholds in DailyCalculation: 45 percent and 85 percent of this
    /// count, rounded.
    /// </summary>
    [SerializeField] public int totalCustomersServed = 0;

    /// <summary>
    /// Every walk-in spawned by GenerateCustomer. CustomerLoop forces a spawn when the list is
    /// empty, and closing or entering lockdown calls LeaveRestaurant on each entry.
    /// </summary>
    [SerializeField] public List<GameObject> currentCustomers;

    /// <summary>
    /// Seconds left in the shift. Start sets it per day, and ShiftTime takes one off each second
    /// and closes the restaurant once it is no longer above zero.
    /// </summary>
    [SerializeField] public float shiftTimer = 0f;

    /// <summary>
    /// True from the moment OpenRestaurant starts a shift until CloseRestaurant ends it.
    /// </summary>
    public bool isOnTheClock = false;

    [Header("Evil Farm Information")]
    [SerializeField] GameObject evilHappySpawnPoint;
    /// <summary>
    /// Demon instance spawned when entering lockdown. It is destroyed when lockdown ends.
    /// </summary>
    GameObject currentEvilHappy;
    /// <summary>
    /// True while the lockdown state is active. ShiftTime skips its countdown while it is set, and
    /// EvilFarm uses it to ignore a request for the state already in place.
    /// </summary>
    [SerializeField] public bool isEvilFarm = false;
    [SerializeField] KuwaharaFilter.AnisotropicKuwaharaEffect kuwahara;
    [SerializeField] GameObject evilFarmPP;
    [SerializeField] GameObject evilFarmParticles;
    [SerializeField] AudioSource evilAmbience;


    [SerializeField] GameObject evilObjects;

    /// <summary>
    /// True during the timed waits inside EvilFarm. Any ToggleEvilFarm call made in that window
    /// does nothing, so two transitions never overlap.
    /// </summary>
    public bool isTransforming = false;

    /// <summary>
    /// The lockdown lights, the normal lights and the reflection probes are switched as one set.
    /// Entering lockdown enables the first group and disables the other two; leaving reverses all
    /// three.
    /// </summary>
    [SerializeField] GameObject[] evilFarmLights;

    [SerializeField] GameObject[] regularLights;

    [SerializeField] GameObject[] reflectionProbes;

    /// <summary>
    /// Kitchen light switch. Its Interact call toggles it, so EvilFarm calls it only when the
    /// lights are in the opposite state from the one wanted, and it locks or unlocks the switch
    /// through canBeUsed.
    /// </summary>
    [SerializeField] lightSwitchScript kitchenLights;

    [SerializeField] AudioSource alarm;
    /// <summary>
    /// While filmMode is true, RestaurantMalfunction keeps waiting between rounds but triggers
    /// nothing.
    /// </summary>
    [HideInInspector]
    public bool filmMode;

    [Header("Additional Mechanic Toggle")]
    public bool enableDriveThru;
    /// <summary>
    /// Set when CustomerLoop starts a drive-thru arrival, so no second one begins. Closing or
    /// entering lockdown sends the vehicle away while it is set.
    /// </summary>
    [HideInInspector]
    public bool hasDriveThruCustomer;
    /// <summary>
    /// sandwichorderableItems supplies walk-in sandwiches and needs at least three entries, because
    /// Start indexes 0 to 2. The day lists supply side items by day. day4orderableItems also holds
    /// the drive-thru sandwiches in its first three slots and the sides after them.
    /// </summary>
    [Header("Order Functionality")]
    [SerializeField] public List<string> sandwichorderableItems;
    [SerializeField] public List<string> day2orderableItems;
    [SerializeField] public List<string> day3orderableItems;
    [SerializeField] public List<string> day4orderableItems;
    [SerializeField] public List<string> sandwichToppings;
    [SerializeField] public List<string> endlessModeItems;

    /// <summary>
    /// currentOrder is rebuilt by every GenerateOrder call, sorted, then sent entry by entry to the
    /// walk-in register screen.
    /// </summary>
    [Header("Current Order")]
    [SerializeField] public List<string> currentOrder;

    /// <summary>
    /// Topping removals for the current sandwich. It is cleared together with currentOrder and may
    /// hold the same entry twice.
    /// </summary>
    [SerializeField] public List<string> orderModifiers;

    /// <summary>
    /// Rebuilt by every GenerateDriveThruOrder call for the drive-thru register screen.
    /// </summary>
    [SerializeField] public List<string> driveThruOrder;


    [Header("Audio Stuff")]
    [SerializeField] AudioSource endOfShift;

    /// <summary>
    /// Clip 0 plays when the shutters close and clip 1 when they open, so the array needs two
    /// entries.
    /// </summary>
    [SerializeField] AudioClip[] shutterSounds;

    [SerializeField] AudioSource[] shutterSoundSources;

    [SerializeField] AudioSource[] basementDrainSoundSources;

    [SerializeField] AudioSource[] alarmSoundSources;

    [SerializeField] AudioClip[] scarySongs;

    /// <summary>
    /// For signStatus, entry 0 shows while the restaurant is closed and entry 1 while it is open.
    /// </summary>
    [Header("Open Sign Stuff")]

    [SerializeField] GameObject[] signStatus;


    /// <summary>
    /// These blockers are hidden only when a day-0 shift closes.
    /// </summary>
    [Header("Tutorial day stuff")]
    [SerializeField] GameObject[] blockers;


    /// <summary>
    /// overflowCustomers holds walk-ins that are also in currentCustomers. Its count against
    /// waitingPositions.Length caps how many customers CustomerLoop spawns, and MoveAllCustomersUp
    /// and LeaveDelay act on it.
    /// </summary>
    [Header("Customer Overflow Controls")]
    [SerializeField] public List<GameObject> overflowCustomers;
    [SerializeField] public GameObject[] waitingPositions;

    [Header("Restaurant Malfunction Stuff")]
    Coroutine malfunction;
    [SerializeField] lightSwitchScript lightSwitch;
    [SerializeField] GameObject[] windows;
    [SerializeField] doorScript backDoor;
    /// <summary>
    /// Last sandwich ordered, shared by walk-in and drive-thru orders, so two orders in a row never
    /// ask for the same sandwich.
    /// </summary>
    string lastSandwich;



    /// <summary>
    /// Both are looked up by exact object name in Start, so the scene must contain objects with
    /// those names.
    /// </summary>
    GameObject acuShutters;
    AudioSource scaryMusic;
    /// <summary>
    /// Mirror of the last AssetContainment status. RestaurantMalfunction reads it to skip the
    /// blackout light toggle.
    /// </summary>
    [HideInInspector] public bool acm;

    [SerializeField] GameObject normalHappyMascot;

    [Header("Burger Farm Endless Mode Stuff")]
    [SerializeField] GameObject endlessModeBlocker;
    [SerializeField] GameObject timerText;
    [SerializeField] GameObject[] itemsToHide;
    [SerializeField] GameObject hotdogMachine;
    [SerializeField] GameObject addtlEndlessModeStuff;

    [Header("Texture change stuff")]
    [SerializeField] Material grossTexture;
    [SerializeField] MeshRenderer[] meshToChange;
    /// <summary>
    /// Filled by SwitchToACMMaterials before it overwrites any material. This class only ever
    /// appends to it.
    /// </summary>
    [SerializeField] public List<Material> originalMaterials;

    /// <summary>
    /// Awake runs before Start, so the endless flag is already known when Start sets up the shift.
    /// </summary>
    private void Awake() {
        instance = this;
        if (FileBasedPrefs.GetInt("EndlessMode",0) == 1) {
            EndlessMode = true;
        }
    }


    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        if (EndlessMode) {
            EndlessModeToggle();
        }
        // Endless mode uses day 8 only in this local variable, which selects the default 450
        // seconds. progressManager's day stays as it was, and GenerateOrder reads that day.
        int currentday = progressManager.instance.currentDay;
        if (EndlessMode) {
            currentday = 8;
        }
        // Shift length by day: day 0 gives 350 seconds, day 1 gives 400, day 2 gives 420, and day
        // 3 and later give 450.
        switch (currentday) {
            case 0:
                shiftTimer = 350f;
                break;
            case 1:
                shiftTimer = 400f;
                break;
            case 2:
                shiftTimer = 420f;
                break;
            case 3:
                shiftTimer = 450f;
                break;
            default:
                shiftTimer = 450f;
                break;
        }
        // Restores the worked-today flag, so reloading the scene after a shift still blocks a
        // second shift.
        if (progressManager.instance.hasWorked == 1) {
            hasWorked = true;
        }

        // Seeds lastSandwich so that even the first order avoids one sandwich. Random.Range with
        // ints excludes the upper bound, giving index 0, 1 or 2.
        lastSandwich = sandwichorderableItems[UnityEngine.Random.Range(0, 3)];
        acuShutters = GameObject.Find("Asset Containment Shutters");
        scaryMusic = GameObject.Find("Scary Music Sound Source").GetComponent<AudioSource>();
        // Hidden at start; OpenRestaurant shows it and CloseRestaurant hides it again.
        shiftWall.SetActive(false);
        // A drain saved earlier by DrainBasement stays in effect: the water is hidden and the
        // drain script is marked as done.
        if (FileBasedPrefs.GetInt("BasementDrain", 0) == 1) {
            basementWater.SetActive(false);
            basementDrainScript.instance.hashap = true;
        }
        if (EndlessMode) {
            // At this size a float's step is about 8.4 million, so ShiftTime's subtraction of 1
            // leaves the value unchanged and the shift never times out.
            shiftTimer = 99999999999999f;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Sets both ACM and acm, then drives the music, shutter animator and sounds. True plays a
    /// random scary song, closes the shutters with clip 0 at a pitch from 0.85 to 1.25, and starts
    /// the alarms at 0.65 to 0.85. False stops the music, opens the shutters with clip 1 and stops
    /// the alarms.
    /// </summary>
    public void AssetContainment(bool status) {
        ACM = status;
        acm = status;
        if (status == true) {
            scaryMusic.clip = scarySongs[UnityEngine.Random.Range(0, scarySongs.Length)];
            scaryMusic.Play();
            acuShutters.GetComponent<Animator>().SetBool("ACM", true);
            foreach (AudioSource source in shutterSoundSources) {
                source.clip = shutterSounds[0];
                source.pitch = UnityEngine.Random.Range(0.85f, 1.25f);
                source.Play();
            }
            foreach (AudioSource source in alarmSoundSources) {
                source.Play();
                source.pitch = UnityEngine.Random.Range(0.65f, 0.85f);
            }
        }
        else {
            scaryMusic.Stop();
            acuShutters.GetComponent<Animator>().SetBool("ACM", false);
            foreach (AudioSource source in shutterSoundSources) {
                source.clip = shutterSounds[1];
                source.pitch = UnityEngine.Random.Range(0.85f, 1.25f);
                source.Play();
            }
            foreach (AudioSource source in alarmSoundSources) {
                source.Stop();
            }
        }
    }
    /// <summary>
    /// Only the decrepid behaviour has an effect here: it hides the basement water. The other cases
    /// do nothing.
    /// </summary>
    public void SwitchBehavior(Behavior NewBehavior)
    {
        switch (NewBehavior)
        {
            case Behavior.active:
                break;
            case Behavior.conflict:
                break;
            case Behavior.shutdown:
                break;
            case Behavior.decrepid:
                basementWater.SetActive(false);
                break; ;
        }
    }

    /// <summary>
    /// EvilFarm runs as a coroutine because the transition waits between its steps.
    /// </summary>
    public void ToggleEvilFarm(bool status) {
        StartCoroutine(EvilFarm(status));
    }

    /// <summary>
    /// True enters lockdown and false leaves it. Either request is ignored while isTransforming is
    /// set or when the farm is already in that state. Entering takes 0.5 seconds in all (0.3 before
    /// the demon spawns and 0.2 after); leaving waits 0.5 seconds before restoring.
    /// </summary>
    IEnumerator EvilFarm(bool status) {
        if (!isTransforming) {
            if (status) {
                if (!isEvilFarm) {
                    normalHappyMascot.SetActive(false);
                    alarm.Play();
                    // Set before the first wait, so any call in the next half second is ignored.
                    isTransforming = true;
                    evilAmbience.enabled = true;
                    playerHudScript.instance.GlitchNow();
                    AssetContainment(true);
                    yield return new WaitForSeconds(0.3f);
                    // Loaded from Resources by path, so the prefab must be at that path.
                    currentEvilHappy = Instantiate(Resources.Load<GameObject>("AI/Demonic Happy"), evilHappySpawnPoint.transform.position, Quaternion.identity);
                    yield return new WaitForSeconds(0.2f);
                    evilObjects.SetActive(true);
                    evilFarmParticles.SetActive(true);
                    evilFarmPP.SetActive(true);
                    isEvilFarm = true;
                    isTransforming = false;
                    foreach (GameObject item in evilFarmLights) {
                        item.SetActive(true);
                    }
                    foreach (GameObject item in regularLights) {
                        item.SetActive(false);
                    }
                    foreach (GameObject item in reflectionProbes) {
                        item.SetActive(false);
                    }
                    // The lights are toggled only if they are on, which leaves them off; canBeUsed
                    // then stops the player from turning them back on.
                    if (kitchenLights.lightsEnabled) {
                        kitchenLights.Interact();
                    }
                    kitchenLights.canBeUsed = false;

                    // The drive-thru, order timer, register and walk-ins are all cleared so
                    // nothing stays pending. Setting isOpen to false below stops CustomerLoop from
                    // spawning during lockdown.
                    if (hasDriveThruCustomer) {
                        burgerDeliverySystemScript.instance.DriveAway();
                    }
                    orderTimerScript.instance.ClearOrderTimer();
                    registerScreenScript.instance.ClearOrder();

                    if (currentCustomers.Count > 0) {
                        foreach (GameObject customer in currentCustomers) {
                            customer.GetComponent<burgerFarmCustomerScript>().LeaveRestaurant();
                        }
                    }
                    // The drive-thru is toggled off only when it is both activated and unlocked.
                    if (driveThruControllerScript.instance.isActivated && driveThruControllerScript.instance.isUnlocked) {
                        driveThruControllerScript.instance.Toggle();
                    }
                    isOpen = false;
                    // Autopilot is stopped from day 3 on, the same day from which OpenRestaurant
                    // starts the event system.
                    if (progressManager.instance.currentDay >= 3) {
                        eventSystemScript.instance.StopEventAutopilot();
                    }
                    SwitchToACMMaterials();
                }
            }
            else {
                // Leaving reverses the entry steps. The mascot comes back and the alarm stops
                // before the wait; the shutters open afterwards.
                if (isEvilFarm) {
                    normalHappyMascot.SetActive(true);
                    alarm.Stop();
                    isTransforming = true;
                    playerHudScript.instance.GlitchNow();
                    yield return new WaitForSeconds(0.5f);
                    AssetContainment(false);
                    evilObjects.SetActive(false);
                    evilAmbience.enabled = false;
                    evilFarmParticles.SetActive(false);
                    evilFarmPP.SetActive(false);
                    isEvilFarm = false;
                    isTransforming = false;
                    // Leaving lockdown reopens the restaurant to customers, and ShiftTime resumes
                    // counting now that isEvilFarm is false.
                    isOpen = true;
                    foreach (GameObject item in evilFarmLights) {
                        item.SetActive(false);
                    }
                    foreach (GameObject item in regularLights) {
                        item.SetActive(true);
                    }
                    foreach (GameObject item in reflectionProbes) {
                        item.SetActive(true);
                    }

                    kitchenLights.canBeUsed = true;
                    // Mirror of the entry step: the lights are toggled only if they are off, so
                    // they end up on.
                    if (!kitchenLights.lightsEnabled) {
                        kitchenLights.Interact();
                    }
                    Destroy(currentEvilHappy);
                    // Emptying the overflow list frees every waiting position, so CustomerLoop can
                    // fill the line again.
                    overflowCustomers.Clear();
                    // Events restart here only from day 5, although entering lockdown stops
                    // autopilot from day 3.
                    if (progressManager.instance.currentDay >= 5) {
                        eventSystemScript.instance.StartEventSystem();
                    }

                    // The canvas is found by its exact object name.
                    Destroy(GameObject.Find("Get Out of Happy Canvas"));
                }
            }
        }
    }

    /// <summary>
    /// Records materials first, then overwrites them. A renderer with several slots adds each slot
    /// and then its first material again, so 3 slots add 4 entries; a single-slot renderer adds
    /// one. Afterwards every slot holds grossTexture.
    /// </summary>
    void SwitchToACMMaterials() {
        for (int i = 0; i < meshToChange.Length; i++) {
            if (meshToChange[i].materials.Length > 1) {
                foreach (Material material in meshToChange[i].materials) {
                    originalMaterials.Add(material);
                }
            }
            originalMaterials.Add(meshToChange[i].material);
        }

        foreach (MeshRenderer mesh in meshToChange) {
            if (mesh.materials.Length > 1) {
                // A new array is built and assigned as a whole, because edits to the array that
                // Renderer.materials returns do not reach the renderer until it is assigned back.
                Material[] newMaterials = new Material[mesh.materials.Length];

                for (int j = 0; j < newMaterials.Length; j++) {
                    newMaterials[j] = grossTexture;
                }
                mesh.materials = newMaterials;
            }
            else {
                mesh.material = grossTexture;
            }
        }
    }

    /// <summary>
    /// Random.Range(1, 3) with ints gives 1 or 2, so male and female customers are equally likely,
    /// and the spawn point is drawn separately. The customer goes into both lists, so it counts
    /// against the waiting-position cap.
    /// </summary>
    public void GenerateCustomer() {
        GameObject newCustomer;
        if (UnityEngine.Random.Range(1, 3) == 1) {
            newCustomer = (GameObject)Instantiate(Resources.Load("AI/Male Customer"),customerSpawnPositions[UnityEngine.Random.Range(0, customerSpawnPositions.Length)].transform.position, Quaternion.identity);
        }
        else {
            newCustomer = (GameObject)Instantiate(Resources.Load("AI/Female Customer"), customerSpawnPositions[UnityEngine.Random.Range(0, customerSpawnPositions.Length)].transform.position, Quaternion.identity);
        }
        currentCustomers.Add(newCustomer);
        overflowCustomers.Add(newCustomer);
    }

    /// <summary>
    /// The arrival itself is run by burgerDeliverySystemScript; CustomerLoop sets
    /// hasDriveThruCustomer right after this call.
    /// </summary>
    public void GenerateDriveThruCustomer() {
        burgerDeliverySystemScript.instance.BeginDelivery();
    }

    /// <summary>
    /// Does nothing while the restaurant is closed. Otherwise each overflow customer is told to
    /// advance through MoveUp.
    /// </summary>
    public void MoveAllCustomersUp() {
        if (isOpen) {
            List<GameObject> customersToRemove = new List<GameObject>();

            foreach (GameObject customer in overflowCustomers) {
                customersToRemove.Add(customer);
                customer.GetComponent<burgerFarmCustomerScript>().MoveUp();
            }
        }
    }

    /// <summary>
    /// The pref is saved first so the drained state survives a reload, when Start reads it. Then
    /// the drain animation is triggered and each drain sound plays at a random pitch from 0.85 to
    /// 1.25.
    /// </summary>
    public void DrainBasement() {
        FileBasedPrefs.SetInt("BasementDrain", 1);
        basementWater.GetComponent<Animator>().SetTrigger("Drain");
        foreach (AudioSource source in basementDrainSoundSources) {
            source.pitch = UnityEngine.Random.Range(0.85f, 1.25f);
            source.Play();
        }
    }

    /// <summary>
    /// Builds a walk-in order for the current day. It may add a sandwich with removal modifiers,
    /// adds side items from the list for that day, then sorts the result and pushes it to the
    /// register screen. Both lists are cleared first, so each call replaces the previous order.
    /// </summary>
    public void GenerateOrder() {
        currentOrder.Clear();
        orderModifiers.Clear();

        if (progressManager.instance.currentDay >= 0) { 
            // orderType is 0 or 1, and only 1 adds a sandwich.
            int orderType = UnityEngine.Random.Range(0, 2); // 50% chance to get a sandwich order
            print(orderType);

            // Day 0 always gets a sandwich, and none of the later branches adds sides on day 0, so
            // a day-0 order is one sandwich plus modifiers.
            if (progressManager.instance.currentDay == 0) {
                orderType = 1;
            }

            if (orderType == 1) {
                string sandwich = sandwichorderableItems[UnityEngine.Random.Range(0,sandwichorderableItems.Count)];

                // Rerolls until the pick differs from lastSandwich, so the list needs at least two
                // distinct entries for this loop to end.
                while (sandwich == lastSandwich) { 
                    sandwich = sandwichorderableItems[UnityEngine.Random.Range(0, sandwichorderableItems.Count)];
                }

                if (sandwich != lastSandwich) {
                    currentOrder.Add(sandwich);
                    lastSandwich = sandwich;
                }

                // The bound Random.Range(0, 4) is drawn again at every check, so pass i runs only
                // if a new draw is above i. That gives no pass with chance 1/4, one pass 3/8, two
                // passes 9/32 and three passes 3/32. Each pass adds a random modifier half the
                // time, so the same modifier can appear twice.
                for (int i = 0; i < UnityEngine.Random.Range(0, 4); i++) {
                    if (UnityEngine.Random.Range(0, 2) == 1) {
                        switch (UnityEngine.Random.Range(0, 4)) {
                            case 0:
                                orderModifiers.Add("No Pickles");
                                break;
                            case 1:
                                orderModifiers.Add("No Onions");
                                break;
                            case 2:
                                orderModifiers.Add("No Tomatos");
                                break;
                            case 3:
                                orderModifiers.Add("No Cheese");
                                break;
                        }
                    }
                }
            }

            // Same redrawn bound with Random.Range(2, 4): passes 0 and 1 always run, and pass 2
            // runs when the draw is 3. So the order gets two or three items, each with chance 1/2,
            // and items may repeat.
            if (progressManager.instance.currentDay == 1) {
                for (int i = 0; i < UnityEngine.Random.Range(2, 4); i++) {
                    string selectedFood = day2orderableItems[UnityEngine.Random.Range(0, day2orderableItems.Count)];
                    currentOrder.Add(selectedFood);
                }
            }

            // Days 2 and 3 both draw their sides from day3orderableItems.
            if (progressManager.instance.currentDay == 2) {
                for (int i = 0; i < UnityEngine.Random.Range(2, 4); i++) {
                    string selectedFood = day3orderableItems[UnityEngine.Random.Range(0, day3orderableItems.Count)];
                    currentOrder.Add(selectedFood);
                }
            }
            if (progressManager.instance.currentDay == 3) {
                for (int i = 0; i < UnityEngine.Random.Range(2, 4); i++) {
                    string selectedFood = day3orderableItems[UnityEngine.Random.Range(0, day3orderableItems.Count)];
                    currentOrder.Add(selectedFood);
                }
            }
            // From day 4, sides come from day4orderableItems. In endless mode each item is a coin
            // flip between that list and endlessModeItems. This checks progressManager's day, not
            // the local day 8 set in Start.
            if (progressManager.instance.currentDay >= 4) {
                for (int i = 0; i < UnityEngine.Random.Range(2, 4); i++) {

                    if (EndlessMode) {
                        if (UnityEngine.Random.Range(0, 2) == 1) {
                            string selectedFood = day4orderableItems[UnityEngine.Random.Range(0, day4orderableItems.Count)];
                            currentOrder.Add(selectedFood);
                        }
                        else {
                            string selectedFood = endlessModeItems[UnityEngine.Random.Range(0, endlessModeItems.Count)];
                            currentOrder.Add(selectedFood);
                        }
                    }
                    else {

                        string selectedFood = day4orderableItems[UnityEngine.Random.Range(0, day4orderableItems.Count)];
                        currentOrder.Add(selectedFood);
                    }
                }
            }
            

            // Sorting gives the register screen a fixed order whatever the draw order was. Only
            // currentOrder is sent; the modifiers stay in orderModifiers.
            currentOrder.Sort();
            foreach (string order in currentOrder) {
                registerScreenScript.instance.AddToOrder(order);
            }
        }
    }
    /// <summary>
    /// A drive-thru order may have a sandwich, chosen from the first three entries of
    /// day4orderableItems, and always has sides taken from index 3 onward, so that list needs more
    /// than three entries. It shares lastSandwich with walk-in orders.
    /// </summary>
    public void GenerateDriveThruOrder() {
        driveThruOrder.Clear();
        int orderType = UnityEngine.Random.Range(0, 2); // 50% chance to get a sandwich order
        print(orderType);

        if (orderType == 1) {
            // Random.Range(0, 3) gives index 0 to 2. The pick is rerolled until it differs from
            // lastSandwich, so at least two of those three entries must be distinct.
            string sandwich = day4orderableItems[UnityEngine.Random.Range(0, 3)];

            while (sandwich == lastSandwich) {
                sandwich = day4orderableItems[UnityEngine.Random.Range(0, 3)];
            }

            if (sandwich != lastSandwich) {
                driveThruOrder.Add(sandwich);
                lastSandwich = sandwich;
            }
        }

        // The bound Random.Range(2, 5) is redrawn at every check. This gives 2 sides with chance
        // 1/3, 3 sides with 4/9 and 4 sides with 2/9, and sides may repeat.
        for (int i = 0; i < UnityEngine.Random.Range(2, 5); i++) { 
            string selectedFood = day4orderableItems[UnityEngine.Random.Range(3, day4orderableItems.Count)];
            driveThruOrder.Add(selectedFood);
        }

        driveThruOrder.Sort();



        // Sent to the drive-thru register screen, not the walk-in one.
        foreach (string order in driveThruOrder) {
            driveThruRegisterScreenScript.instance.AddToOrder(order);
        }
    }

    /// <summary>
    /// Three checks in order: not worked today, not already open, clocked in. Each failure shows a
    /// localized popup. A language missing from these switches gets no popup or objective, because
    /// the switches have no default.
    /// </summary>
    public void OpenRestaurant() {
        if (!hasWorked) {
            if (!isOpen) {
                if (timeClockSystem.instance.hasClockedIn) {

                    isOpen = true;
                    shiftWall.SetActive(true);
                    signStatus[0].SetActive(false);
                    signStatus[1].SetActive(true);
                    playerHudScript.instance.clockIcon.SetActive(true);
                    // These handles are not stored. CustomerLoop keeps running after closing but
                    // spawns nothing while isOpen is false, and ShiftTime ends after it calls
                    // CloseRestaurant.
                    StartCoroutine(CustomerLoop());
                    StartCoroutine(ShiftTime());
                    
                    switch (progressManager.instance.language) {
                        case "English":
                            UtilityScript.AssignObjective("FINISH YOUR SHIFT");
                            break;
                        case "Spanish":
                            UtilityScript.AssignObjective("Acaba tu turno");
                            break;
                        case "Portuguese":
                            UtilityScript.AssignObjective("Termine seu turno");
                            break;
                        case "Russian":
                            UtilityScript.AssignObjective("Закончите смену");
                            break;
                        case "French":
                            UtilityScript.AssignObjective("Finir la période de travail");
                            break;
                        case "Turkish":
                            UtilityScript.AssignObjective("Vardiyanı bitir");
                            break;
                        case "Simplified Chinese":
                            UtilityScript.AssignObjective("完成轮班");
                            break;
                        case "Traditional Chinese":
                            UtilityScript.AssignObjective("完成輪班");
                            break;
                        case "Korean":
                            UtilityScript.AssignObjective("근무 끝내기");
                            break;
                        case "Japanese":
                            UtilityScript.AssignObjective("シフトを終了");
                            break;
                        case "German":
                            UtilityScript.AssignObjective("Beende deine Schicht");
                            break;
                        case "Italian":
                            UtilityScript.AssignObjective("Finisci il tuo turno");
                            break;
                        case "Polish":
                            UtilityScript.AssignObjective("Zakończ zmianę");
                            break;
                    }
                    // In endless mode this replaces the objective that was just set.
                    if (EndlessMode) {
                        playerHudScript.instance.SetObjective("ENDLESS MODE");
                    }
                    isOnTheClock = true;
                    // Stored so that CloseRestaurant can stop this loop.
                    malfunction = StartCoroutine(RestaurantMalfunction());

                    // From day 2 a ghost spawns at the first customer spawn point. CloseRestaurant
                    // finds it by its clone name to remove it.
                    if (progressManager.instance.currentDay >= 2) {
                        Instantiate(Resources.Load<GameObject>("AI/Ghost Happy"), customerSpawnPositions[0].transform.position, Quaternion.identity);
                    }

                    if (progressManager.instance.currentDay >= 3) {
                        eventSystemScript.instance.StartEventSystem();
                    }
                }
                else {
                    switch (progressManager.instance.language) {
                        case "English":
                            UtilityScript.ContextPopup("Working", "You must clock in first!");
                            break;
                        case "Spanish":
                            UtilityScript.ContextPopup("Trabajo", "Primero tienes que fichar.");
                            break;
                        case "Portuguese":
                            UtilityScript.ContextPopup("Trabalhando", "Você precisa bater o ponto primeiro!");
                            break;
                        case "Russian":
                            UtilityScript.ContextPopup("Работа", "Сначала нужно отметиться!");
                            break;
                        case "French":
                            UtilityScript.ContextPopup("Travailler", "Tu dois commencer par pointer\u00A0!");
                            break;
                        case "Turkish":
                            UtilityScript.ContextPopup("Çalışıyorsun", "İlk önce işe geliş saatini kaydetmelisin!");
                            break;
                        case "Simplified Chinese":
                            UtilityScript.ContextPopup("工作", "请先打卡！");
                            break;
                        case "Traditional Chinese":
                            UtilityScript.ContextPopup("工作", "你必須先打卡！");
                            break;
                        case "Korean":
                            UtilityScript.ContextPopup("근무", "우선 출퇴근 기록기를 사용해야 합니다!");
                            break;
                        case "Japanese":
                            UtilityScript.ContextPopup("ワーキング", "まずタイムカードを押してください！");
                            break;
                        case "Italian":
                            UtilityScript.ContextPopup("Lavoro", "Prima devi timbrare!");
                            break;
                        case "German":
                            UtilityScript.ContextPopup("Arbeit", "Zuerst einstempeln, bitte!");
                            break;
                        case "Polish":
                            UtilityScript.ContextPopup("Praca", "Najpierw odbij kartę!");
                            break;
                    }
                }
            }
            else {
                switch (progressManager.instance.language) {
                    case "English":
                        UtilityScript.ContextPopup("Working", "You're already on the clock!");
                        break;
                    case "Spanish":
                        UtilityScript.ContextPopup("Trabajo", "¡Ya has fichado!");
                        break;
                    case "Portuguese":
                        UtilityScript.ContextPopup("Trabalhando", "Você já bateu o ponto!");
                        break;
                    case "Russian":
                        UtilityScript.ContextPopup("Работа", "Вы уже работаете!");
                        break;
                    case "French":
                        UtilityScript.ContextPopup("Travailler", "Tu as déjà pointé\u00A0!");
                        break;
                    case "Turkish":
                        UtilityScript.ContextPopup("Çalışıyorsun", "Zaten mesaidesin!");
                        break;
                    case "Simplified Chinese":
                        UtilityScript.ContextPopup("工作", "你已经打过卡了！");
                        break;
                    case "Traditional Chinese":
                        UtilityScript.ContextPopup("工作", "你已經打卡了！");
                        break;
                    case "Korean":
                        UtilityScript.ContextPopup("근무", "이미 근무 중입니다!");
                        break;
                    case "Japanese":
                        UtilityScript.ContextPopup("ワーキング", "既に勤務シフト中です！");
                        break;
                    case "Italian":
                        UtilityScript.ContextPopup("Lavoro", "Hai già timbrato!");
                        break;
                    case "German":
                        UtilityScript.ContextPopup("Arbeit", "Du bist bereits eingestempelt.");
                        break;
                    case "Polish":
                        UtilityScript.ContextPopup("Praca", "Masz już odbitą kartę!");
                        break;

                }
            }
        }
        else {
            switch (progressManager.instance.language) {
                case "English":
                    UtilityScript.ContextPopup("Working", "You've already worked today. Go home!");
                    break;
                case "Spanish":
                    UtilityScript.ContextPopup("Reloj de fichar", "Hoy ya has trabajado; ¡vete a casa!");
                    break;
                case "Portuguese":
                    UtilityScript.ContextPopup("Relógio-ponto", "Você já trabalhou hoje, vá para casa!");
                    break;
                case "Russian":
                    UtilityScript.ContextPopup("Таймер", "Сегодня вы уже поработали, идите домой!");
                    break;
                case "French":
                    UtilityScript.ContextPopup("Pointeuse", "Tu as déjà travaillé aujourd'hui, rentre chez toi");
                    break;
                case "Turkish":
                    UtilityScript.ContextPopup("Kontrol Saati", "Bugün zaten çalıştın, eve git!");
                    break;
                case "Simplified Chinese":
                    UtilityScript.ContextPopup("打卡钟", "今天的工作已经结束了，回家吧！");
                    break;
                case "Traditional Chinese":
                    UtilityScript.ContextPopup("時鐘", "你今天已經下班了，回家吧！");
                    break;
                case "Korean":
                    UtilityScript.ContextPopup("출퇴근 기록기", "오늘은 이미 일을 했습니다. 집에 가세요!");
                    break;
                case "Japanese":
                    UtilityScript.ContextPopup("タイムカード", "今日の労働は十分、アパートに帰りましょう");
                    break;
                case "Italian":
                    UtilityScript.ContextPopup("Marcatempo", "Hai già lavorato oggi, vai a casa!");
                    break;
                case "German":
                    UtilityScript.ContextPopup("Stempeluhr", "Genug gearbeitet für heute. Geh nach Hause!");
                    break;
                case "Polish":
                    UtilityScript.ContextPopup("Zegar kontrolny", "Twój dzień pracy minął, idź do domu!");
                    break;
            }
        }
    }

    /// <summary>
    /// Ends the shift. Appliances and order stations go off, customers and the drive-thru are sent
    /// away, the sign flips, worked-today is recorded, pay is computed, the day advances, and then
    /// the ghost, the malfunction loop and the events stop.
    /// </summary>
    public void CloseRestaurant() {
        if (applianceControlScript.instance.appliancesEnabled) {
            applianceControlScript.instance.Toggle();
        }
        // Turning the order zone and fulfillment objects off stops orders from being taken or
        // handed in after closing.
        orderZoneScript.instance.transform.gameObject.SetActive(false);
        orderFulfillmentScript.instance.transform.gameObject.SetActive(false);
        isOpen = false;
        playerHudScript.instance.clockIcon.SetActive(false);
        if (hasDriveThruCustomer) {
            burgerDeliverySystemScript.instance.DriveAway();
        }
        orderTimerScript.instance.ClearOrderTimer();
        registerScreenScript.instance.ClearOrder();
        // Each walk-in gets LeaveRestaurant and is then destroyed, and the HUD glitch fires once
        // per customer.
        if (currentCustomers.Count > 0) {
            foreach (GameObject customer in currentCustomers) {
                customer.GetComponent<burgerFarmCustomerScript>().LeaveRestaurant();
                Destroy(customer);
                playerHudScript.instance.GlitchNow();
            }
        }
        shiftWall.SetActive(false);
        signStatus[0].SetActive(true);
        signStatus[1].SetActive(false);
        endOfShift.Play();
        playerHudScript.instance.clockIcon.SetActive(false);
        // Written to progressManager as well as the local flag, so Start can restore the block
        // after a scene reload. totalDays counts every shift that closes.
        progressManager.instance.hasWorked = 1;
        progressManager.instance.totalDays +=1;
        hasWorked = true;
        switch (progressManager.instance.language) {
            case "English":
                playerHudScript.instance.SetObjective("GO HOME");
                break;
            case "Spanish":
                playerHudScript.instance.SetObjective("Vete a casa");
                break;
            case "Portuguese":
                playerHudScript.instance.SetObjective("Vá para casa");
                break;
            case "Russian":
                playerHudScript.instance.SetObjective("Идите домой");
                break;
            case "French":
                playerHudScript.instance.SetObjective("Rentrer à la maison");
                break;
            case "Turkish":
                playerHudScript.instance.SetObjective("Eve git");
                break;
            case "Simplified Chinese":
                playerHudScript.instance.SetObjective("回家");
                break;
            case "Traditional Chinese":
                playerHudScript.instance.SetObjective("回家");
                break;
            case "Korean":
                playerHudScript.instance.SetObjective("집에 가기");
                break;
            case "Japanese":
                playerHudScript.instance.SetObjective("アパートに帰ろう");
                break;
            case "German":
                playerHudScript.instance.SetObjective("Geh nach Hause");
                break;
            case "Italian":
                playerHudScript.instance.SetObjective("Vai a casa");
                break;
            case "Polish":
                playerHudScript.instance.SetObjective("Idź do domu");
                break;
        }


        // Pay is computed while the day's infraction and money totals are still set; this method
        // does not reset them.
        DailyCalculation();
        isOnTheClock = false;
        foreach (GameObject item in dailyInfractionBoardScript.instance.infractionIcons) {
            item.SetActive(false);
        }

        // The day only advances from days 0 to 5, so from day 6 on currentDay stays the same.
        // Closing day 0 also removes the tutorial blockers.
        switch (progressManager.instance.currentDay) {
            case 0:
                foreach (GameObject blocker in blockers) {
                    blocker.SetActive(false);
                }
                progressManager.instance.currentDay++;
                break;
            case 1:
                progressManager.instance.currentDay++;
                break;
            case 2:
                progressManager.instance.currentDay++;
                break;
            case 3:
                progressManager.instance.currentDay++;
                break;
            case 4:
                progressManager.instance.currentDay++;
                break;
            case 5:
                progressManager.instance.currentDay++;
                break;
        }
        switch (progressManager.instance.language) {
            case "English":
                UtilityScript.ContextPopup("Working", "Shift has finished, great job.");
                break;
            case "Spanish":
                UtilityScript.ContextPopup("Trabajo", "Tu turno ha acabado, ¡bien hecho!");
                break;
            case "Portuguese":
                UtilityScript.ContextPopup("Trabalhando", "O turno acabou, ótimo trabalho");
                break;
            case "Russian":
                UtilityScript.ContextPopup("Работа", "Смена закончилась, отлично поработали.");
                break;
            case "French":
                UtilityScript.ContextPopup("Travailler", "Tu as fini ta journée de travail, bravo\u00A0!");
                break;
            case "Turkish":
                UtilityScript.ContextPopup("Çalışıyorsun", "Vardiya sona erdi, harika iş çıkardın");
                break;
            case "Simplified Chinese":
                UtilityScript.ContextPopup("工作", "今天的工作结束了，做得好");
                break;
            case "Traditional Chinese":
                UtilityScript.ContextPopup("工作", "值班結束，做得好");
                break;
            case "Korean":
                UtilityScript.ContextPopup("근무", "근무가 끝났습니다. 잘하셨습니다.");
                break;
            case "Japanese":
                UtilityScript.ContextPopup("ワーキング", "お疲れ様です。勤務終了です");
                break;
            case "Italian":
                UtilityScript.ContextPopup("Lavoro", "Il turno è terminato, ottimo lavoro.");
                break;
            case "German":
                UtilityScript.ContextPopup("Arbeit", "Deine Schicht ist beendet. Gute Arbeit!");
                break;
            case "Polish":
                UtilityScript.ContextPopup("Praca", "Zmiana dobiegła końca, brawo.");
                break;
        }
        // Overflow customers are told to leave after a 2-second wait instead of at once.
        StartCoroutine(LeaveDelay());

        // Unity names an instantiated prefab with a (Clone) suffix, which is the name searched for
        // here.
        GameObject ghostHappy = GameObject.Find("Ghost Happy(Clone)");
        if (ghostHappy != null) {
            Destroy(ghostHappy);
        }
        // Relies on malfunction holding the handle stored by OpenRestaurant.
        StopCoroutine(malfunction);

        // Any running event is finished, and the event autopilot is switched off.
        if (eventSystemScript.instance.eventActive) {
            eventSystemScript.instance.FinishEvent(true);
        }
        if (eventSystemScript.instance.eventSystemAuto) {
            eventSystemScript.instance.StopEventAutopilot();
        }
        // The Steam calls sit inside try/catch, so a failure only logs a warning and closing still
        // completes.
        try {
            Steamworks.SteamUserStats.SetAchievement("ACH_FirstDay");
            Steamworks.SteamUserStats.StoreStats();
        }
        catch {
            Debug.LogWarning("Steam not initialized for ach: ACH_FirstDay");
        }
    }

    /// <summary>
    /// Waits 2 seconds, then calls LeaveRestaurant on each overflow customer.
    /// </summary>
    IEnumerator LeaveDelay() {
        yield return new WaitForSeconds(2.0f);
        foreach (GameObject customer in overflowCustomers) {
            customer.GetComponent<burgerFarmCustomerScript>().LeaveRestaurant();
        }
    }

    /// <summary>
    /// Works out pass or fail and pay from the day's totals. Example: with 20 customers the
    /// thresholds are 9 and 17. Seven infractions on 200 money pass the day and earn 30 wage plus a
    /// 50 bonus, so 80 is added. Mathf.RoundToInt rounds .5 to the even number, so 10 customers
    /// give a lower threshold of 4, not 5.
    /// </summary>
    void DailyCalculation() {
        int totalCustomers = totalCustomersServed;
        int infractionsForLowerBonus = Mathf.RoundToInt(totalCustomers * 0.45f);
        int infractionsforHigherBonus = Mathf.RoundToInt(totalCustomers * 0.85f);

        int currentInfractions = dailyInfractions;

        int bonusAmount = 0;

        switch (progressManager.instance.language) {
            case "English":
                dailyInfractionBoardScript.instance.AddSummary("You served a total of " + totalCustomers + " customers\n" +
                "To meet the threshold, you need less than " + infractionsForLowerBonus + " infractions, and you got a total of " + currentInfractions + " infractions");
                break;
            case "Spanish":
                dailyInfractionBoardScript.instance.AddSummary("Has atendido a un total de " + totalCustomers + "clientes\nPara cumplir los objetivos necesitas menos de " + infractionsForLowerBonus + "infracciones y tú has cometido" + currentInfractions);
                break;
            case "Portuguese":
                dailyInfractionBoardScript.instance.AddSummary("Você serviu um total de " + totalCustomers + "clientes. Para cumprir a meta, você precisa de menos de " + infractionsForLowerBonus + "infrações e você recebeu um total de " + currentInfractions);
                break;
            case "Russian":
                dailyInfractionBoardScript.instance.AddSummary("Вы обслужили всего клиентов: " + totalCustomers + ". Чтобы выполнить требования, у вас должно быть менее " + infractionsForLowerBonus + "нарушений, а у вас их в общей сложности: " + currentInfractions);
                break;
            case "French":
                dailyInfractionBoardScript.instance.AddSummary("Tu as servi un total de " + totalCustomers + "clients. Pour faire ce qu'on t'a demandé, il te fallait recevoir moins de " + infractionsForLowerBonus + "infractions, et tu en as eu un total de " + currentInfractions);
                break;
            case "Turkish":
                dailyInfractionBoardScript.instance.AddSummary("Toplam " + totalCustomers + "müşteriye hizmet ettin. Alt sınıra ulaşmak için, " + infractionsForLowerBonus + "’den daha az ihlale ihtiyacın var, ve senin toplamda" + currentInfractions);
                break;
            case "Simplified Chinese":
                dailyInfractionBoardScript.instance.AddSummary("你一共接待了" + totalCustomers + "位顾客。按照标准，你的违规次数必须小于" + infractionsForLowerBonus + "，但你总共违规" + currentInfractions);
                break;
            case "Traditional Chinese":
                dailyInfractionBoardScript.instance.AddSummary("你一共接待了" + totalCustomers + "位顧客。你的違規次數必須少於" + infractionsForLowerBonus + "次才能達到門檻，而你的違規次數共計" + currentInfractions);
                break;
            case "Korean":
                dailyInfractionBoardScript.instance.AddSummary("총" + totalCustomers + "명의 손님에게 음식을 서빙했습니다. 기준을 충족하려면 " + infractionsForLowerBonus + "회 미만의 위반 사항을 기록해야 하며, 당신은 " + currentInfractions);
                break;
            case "Japanese":
                dailyInfractionBoardScript.instance.AddSummary("本日の接客人数は" + totalCustomers + "人です。基準を満たすには、ミスを" + infractionsForLowerBonus + "回以下にしなければいけません。あなたがミスした合計回数は" + currentInfractions + "回です。");
                break;
            case "German":
                dailyInfractionBoardScript.instance.AddSummary("Du hast insgesamt " + totalCustomers + " Kunden bedient. Um den Mindestanforderungen zu genügen, darfst du höchstens " + infractionsForLowerBonus + " Verstöße begangen haben, und du hast insgesamt " + currentInfractions + " Verstöße begangen");
                break;
            case "Italian":
                dailyInfractionBoardScript.instance.AddSummary("Hai servito un totale di "+totalCustomers+" clienti. Per raggiungere la soglia, hai bisogno di meno di "+infractionsForLowerBonus+" infrazioni, e hai ottenuto un totale di "+currentInfractions+" infrazioni");
                break;
            case "Polish":
                dailyInfractionBoardScript.instance.AddSummary("W sumie udało ci się obsłużyć "+totalCustomers+" klientów. Aby spełnić minimalny wymóg, musisz mieć poniżej "+infractionsForLowerBonus+" naruszeń, podczas gdy twój aktualny wynik wynosi " +currentInfractions+" .");
                break;
        }
        // The check is inclusive, so infractions exactly at the lower threshold still pass. With
        // zero customers both thresholds are 0, and only zero infractions pass.
        if (dailyInfractions <= infractionsForLowerBonus) {
            switch (progressManager.instance.language) {
                case "English":
                    dailyInfractionBoardScript.instance.AddSummary("You satisfied the requirements for work today.");
                    break;
                case "Spanish":
                    dailyInfractionBoardScript.instance.AddSummary("Hoy has cumplido los requisitos del trabajo. ¡Bien hecho!");
                    break;
                case "Portuguese":
                    dailyInfractionBoardScript.instance.AddSummary("Você atendeu os requisitos do trabalho de hoje. Bom trabalho!");
                    break;
                case "Russian":
                    dailyInfractionBoardScript.instance.AddSummary("Сегодня требования к работе выполнены. Отлично!");
                    break;
                case "French":
                    dailyInfractionBoardScript.instance.AddSummary("Tu as réussi ta journée. Beau travail !");
                    break;
                case "Turkish":
                    dailyInfractionBoardScript.instance.AddSummary("Bugün iş için gerekli şartları karşıladın. Aferin!");
                    break;
                case "Simplified Chinese":
                    dailyInfractionBoardScript.instance.AddSummary("今日工作已达标，干得漂亮！");
                    break;
                case "Traditional Chinese":
                    dailyInfractionBoardScript.instance.AddSummary("你已達到今天的工作要求。做得很好！");
                    break;
                case "Korean":
                    dailyInfractionBoardScript.instance.AddSummary("오늘은 업무 기준을 충족했습니다. 잘하셨습니다!");
                    break;
                case "Japanese":
                    dailyInfractionBoardScript.instance.AddSummary("よく頑張りました！また明日がんばりましょう！");
                    break;
                case "German":
                    dailyInfractionBoardScript.instance.AddSummary("Damit hast du die Arbeitsplatz-Anforderungen heute erfüllt. Glückwunsch!");
                    break;
                case "Italian":
                    dailyInfractionBoardScript.instance.AddSummary("Hai soddisfatto i requisiti per il lavoro oggi. Ottimo lavoro!");
                    break;
                case "Polish":
                    dailyInfractionBoardScript.instance.AddSummary("Wymagania zostały dziś spełnione. Gratulacje!");
                    break;
            }
            // Counts passing days in progressManager; a failed day adds nothing.
            progressManager.instance.totalAcceptableDays++;
        }
        else {
            switch (progressManager.instance.language) {
                case "English":
                    dailyInfractionBoardScript.instance.AddSummary("You DID NOT satisfy the requirements for work today. ");
                    break;
                case "Spanish":
                    dailyInfractionBoardScript.instance.AddSummary("Hoy no has cumplido los requisitos del trabajo. ¡Prueba de nuevo mañana!");
                    break;
                case "Portuguese":
                    dailyInfractionBoardScript.instance.AddSummary("Você NÃO CONSEGUIU atender os requisitos do trabalho de hoje. Tente de novo amanhã!");
                    break;
                case "Russian":
                    dailyInfractionBoardScript.instance.AddSummary("Сегодня требования к работе НЕ выполнены. Попробуйте еще раз завтра!");
                    break;
                case "French":
                    dailyInfractionBoardScript.instance.AddSummary("Tu n'as PAS réussi aujourd'hui. Réessaie demain !");
                    break;
                case "Turkish":
                    dailyInfractionBoardScript.instance.AddSummary("Bugün iş için gerekli şartları KARŞILAMADIN. Yarın tekrar dene!");
                    break;
                case "Simplified Chinese":
                    dailyInfractionBoardScript.instance.AddSummary("今日工作不达标，明日再接再厉！");
                    break;
                case "Traditional Chinese":
                    dailyInfractionBoardScript.instance.AddSummary("你並未達到今天的工作要求。明天再試一次！");
                    break;
                case "Korean":
                    dailyInfractionBoardScript.instance.AddSummary("내일 다시 시도하세요!");
                    break;
                case "Japanese":
                    dailyInfractionBoardScript.instance.AddSummary("今日の勤務は基準を満たしていません。また明日がんばりましょう！");
                    break;
                case "German":
                    dailyInfractionBoardScript.instance.AddSummary("Damit hast du die Arbeitsplatz-Anforderungen heute NICHT erfüllt. Versuche es morgen noch einmal!");
                    break;
                case "Italian":
                    dailyInfractionBoardScript.instance.AddSummary("NON HAI soddisfatto i requisiti per il lavoro oggi. Riprova domani!");
                    break;
                case "Polish":
                    dailyInfractionBoardScript.instance.AddSummary("Wymagania NIE ZOSTAŁY dziś spełnione. Spróbuj ponownie jutro!");
                    break;
            }
        }

        // The bonus is checked on its own, so a day that failed the requirements can still earn
        // the bonus if infractions stay within 85 percent of the customer count.
        if (dailyInfractions <= infractionsforHigherBonus) {
            bonusAmount = Mathf.RoundToInt(dailyMoneyTotal * 0.25f);
        }
        else {
            bonusAmount = 0;
        }

        // The wage is 15 percent of the takings, rounded to the even number at .5, and the bonus
        // is added on top.
        int wage = Mathf.RoundToInt(dailyMoneyTotal * 0.15f);

        wage += bonusAmount;

        playerHudScript.instance.AddMoney(wage);
    }

    // Customer arrival delay
    IEnumerator CustomerLoop()
    {
        // Runs for the life of the coroutine. Spawns happen only while isOpen is true, so closing
        // or lockdown pauses it without stopping it.
        while (true)
        {
            // Random.Range with ints excludes the upper bound, so each round waits 12 or 13
            // seconds.
            yield return new WaitForSeconds(UnityEngine.Random.Range(12, 14));

            int chance = 0;
            int driveThruChance = 0;

            // Both rolls fall between 1 and 5, so a roll of 4 or more succeeds with chance 2 in 5.
            chance = UnityEngine.Random.Range(1, 6);
            driveThruChance = UnityEngine.Random.Range(1, 6);

            // With no walk-ins present the roll is forced to 6, so the next open round always
            // spawns a customer, provided a waiting position is free.
            if (currentCustomers.Count <= 0) {
                chance = 6;
            }

            if (isOpen) {
                // Spawning stops once every waiting position has a customer in overflowCustomers.
                if (overflowCustomers.Count < waitingPositions.Length) {
                    if (chance >= 4) {
                        GenerateCustomer();
                        hasCustomer = true;
                    }
                }
                // At most one drive-thru arrival at a time, rolled separately from the walk-in
                // roll.
                if (enableDriveThru) {
                    if (!hasDriveThruCustomer) {
                        if (driveThruChance >= 4) {
                            GenerateDriveThruCustomer();
                            hasDriveThruCustomer = true;
                        }
                    }
                }
            }
        }
    }

    IEnumerator EndofDay() {
        shiftWall.SetActive(false);
        yield return null;
    }

    /// <summary>
    /// Counts down one second per tick, and skips the count while lockdown is active. Day 0's 350
    /// seconds therefore last about 5 minutes 50 seconds of time outside lockdown.
    /// </summary>
    IEnumerator ShiftTime()
    {
        // The do-while waits at least once, so even a timer already at zero closes the restaurant
        // after one second.
        do
        {
            yield return new WaitForSeconds(1.0f);
            if (!isEvilFarm) {
                shiftTimer -= 1;
            }
        } while (shiftTimer > 0);
        print("Out of Time!");
        CloseRestaurant();
    }

    /// <summary>
    /// Starts one random malfunction per round while the shift runs, and stops only when
    /// CloseRestaurant stops it.
    /// </summary>
    IEnumerator RestaurantMalfunction() {
        while (true) {
            // Waits 30 to 119 whole seconds; the int upper bound is excluded.
            yield return new WaitForSeconds(UnityEngine.Random.Range(30, 120));
            if (!filmMode) {
                // Random.Range(1, 4) gives 1, 2 or 3 with equal chance. A case whose day condition
                // is not met does nothing for that round.
                int chanceForMalfunction = UnityEngine.Random.Range(1, 4);
                switch (chanceForMalfunction) {
                    case 1:
                        // No new arrival is spawned while the grill is burning or on day 0. The
                        // spawn point is found by exact object name.
                        if (!grillFireEvent.instance.isBurning) {
                            if (progressManager.instance.currentDay > 0) {
                                Instantiate(Resources.Load<GameObject>("AI/Button Guy"), GameObject.Find("Customer Spawn (1)").transform.position, Quaternion.identity);
                            }
                        }
                        break;
                    case 2:
                        // Blackout
                        if (progressManager.instance.currentDay >= 2) {
                            // While containment is active the light toggle is skipped, but the
                            // back door still fires.
                            if (!acm) {
                                lightSwitch.Interact();
                            }
                            // This wait inside the round adds 2 seconds before the next round's
                            // delay starts.
                            yield return new WaitForSeconds(2.0f);
                            backDoor.InteractOverride();
                        }
                        break;
                    case 3:
                        // window break
                        if (progressManager.instance.currentDay >= 1) {
                            // From day 1 a random window is broken, so windows must not be empty
                            // and each entry needs a glassBreakScript.
                            windows[UnityEngine.Random.Range(0, windows.Length)].GetComponent<glassBreakScript>().breakOverride();
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Sets up the scene for endless mode: the timer text shrinks to 1 percent of its size, and the
    /// endless-mode blocker, every object in itemsToHide, the hotdog machine and the extra endless
    /// objects are turned on. Start calls it when EndlessMode is set.
    /// </summary>
    public void EndlessModeToggle() {
        Debug.Log("Initiating Endless Mode");
        timerText.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        endlessModeBlocker.SetActive(true);

        foreach (GameObject item in itemsToHide) {
            item.SetActive(true);
        }

        hotdogMachine.SetActive(true);
        addtlEndlessModeStuff.SetActive(true);
    }
}
