/*
 * Judges to-go bags delivered at the lobby counter. A customer entering the trigger is remembered;
 * a bag entering is untagged and, if a customer is waiting and the bag has no parent, its item
 * list is compared with the manager's current order, first by count and then item by item. A
 * mismatch destroys the bag and records a localized infraction, a strike, a reset order timer, a
 * wrong-order stat and achievements. A match pays the player, hands the bag to the customer, sends
 * them away and advances the queue. FakeFulfill runs the success bookkeeping without a bag.
 */
using UnityEngine;
using GameManagement;
using System.Linq;
using Steamworks;

public class orderFulfillmentScript : MonoBehaviour
{
    public bool customerWaiting;
    [SerializeField] AudioClip[] sounds;
    AudioSource source;
    burgerFarmCustomerScript currentCustomer;

    /// <summary>
    /// Set in Awake, so whichever instance wakes last is the one other scripts reach.
    /// </summary>
    public static orderFulfillmentScript instance;
    [SerializeField] GameObject particleSpawn;
    bool endlessMode;

    private void Awake()
    {
        instance = this;
    }
    private void Update()
    {
        
    }

    private void Start() {
        source = GetComponent<AudioSource>();
        // A stored 1 under "EndlessMode" turns the flag on; a missing key reads as 0 and leaves it
        // off.
        if(FileBasedPrefs.GetInt("EndlessMode",0) == 1) {
            endlessMode = true;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.transform.tag == "Customer")
        {
            // Only the most recent customer is kept; a second one entering replaces the first.
            currentCustomer = other.transform.GetComponent<burgerFarmCustomerScript>();
            customerWaiting = true;
        }
        if(other.transform.name == "To Go Bag")
        {
            bagScript currentBag = other.transform.GetComponent<bagScript>();
            // The bag loses its tag on entry whether or not it is judged, so a bag arriving with
            // no waiting customer is untagged but neither accepted nor rejected.
            other.transform.tag = "Untagged";

            if (customerWaiting && currentBag.transform.parent == null)
            {
                // Counts are compared first so the item-by-item loop below can index both lists
                // without going out of range.
                if(currentBag.foodItems.Count != burgerFarmManager.instance.currentOrder.Count)
                {
                    source.clip = sounds[1];
                    source.Play();

                    Destroy(currentBag.gameObject);
                    
                    // For a language not listed here no infraction text is added, though the
                    // strike and the other penalties below still apply.
                    switch(progressManager.instance.language)
                    {
                        case "English":
                            dailyInfractionBoardScript.instance.AddInfractions("• Wrong amount of items given to lobby customer");
                            break;
                        case "Spanish":
                            dailyInfractionBoardScript.instance.AddInfractions("• Le has dado una cantidad de artículos incorrecta a un cliente");
                            break;
                        case "Portuguese":
                            dailyInfractionBoardScript.instance.AddInfractions("• Quantidade errada de itens entregues a um cliente no saguão");
                            break;
                        case "Russian":
                            dailyInfractionBoardScript.instance.AddInfractions("• Дали клиенту в вестибюле не то количество");
                            break;
                        case "French":
                            dailyInfractionBoardScript.instance.AddInfractions("• Mauvaise quantité de produits livrée à un client de la salle");
                            break;
                        case "Turkish":
                            dailyInfractionBoardScript.instance.AddInfractions("• Lobi müşterisine yanlış miktarda yiyecek verildi");
                            break;
                        case "Simplified Chinese":
                            dailyInfractionBoardScript.instance.AddInfractions("• 给堂食顾客上错餐食数量");
                            break;
                        case "Traditional Chinese":
                            dailyInfractionBoardScript.instance.AddInfractions("• 給大廳顧客上錯物品數量");
                            break;
                        case "Korean":
                            dailyInfractionBoardScript.instance.AddInfractions("• 로비 손님에게 잘못된 개수의 음식 서빙");
                            break;
                        case "Japanese":
                            dailyInfractionBoardScript.instance.AddInfractions("• 間違った数のアイテムを渡した");
                            break;
                        case "German":
                            dailyInfractionBoardScript.instance.AddInfractions("• Falsche Anzahl von Artikeln an Lobby-Kunden überreicht");
                            break;
                        case "Italian":
                            dailyInfractionBoardScript.instance.AddInfractions("• Numero di articoli sbagliati dati a un cliente all'ingresso");
                            break;
                        case "Polish":
                            dailyInfractionBoardScript.instance.AddInfractions("• Błędna liczba pozycji podanych klientowi z sali");
                            break;
                    }
                    
                    dailyInfractionBoardScript.instance.AddStrike();

                    Instantiate(Resources.Load<GameObject>("Particles/Sad"), particleSpawn.transform.position, Quaternion.identity);
                    // After a wrong delivery the order timer is set to 120 and the customer is not
                    // sent away.
                    orderTimerScript.instance.timer = 120;
                    // Each Steamworks call here sits in its own try, so when the Steam client is
                    // unavailable the error is logged and the stat bookkeeping below still runs.
                    try {
                        SteamUserStats.SetAchievement("ACH_WrongOrder");
                    }
                    catch {
                        Debug.LogError("Could not find steamworks");
                    }
                    // The saved count is read, incremented and written back, so it accumulates
                    // across sessions separately from progressManager's wrongOrders; reaching 5
                    // and then 10 sets further achievements.
                    int tempWrongOrders = FileBasedPrefs.GetInt("Stat_WrongOrders",0);
                    tempWrongOrders++;
                    progressManager.instance.wrongOrders++;
                    FileBasedPrefs.SetInt("Stat_WrongOrders",tempWrongOrders);
                    if(tempWrongOrders >= 5) {      
                        try {
                            SteamUserStats.SetAchievement("ACH_WrongOrder5");
                            SteamUserStats.StoreStats();
                        }
                        catch {
                            Debug.LogError("Could not find steamworks");
                        }
                    }
                    if(tempWrongOrders >= 10) {
                        try {
                            SteamUserStats.SetAchievement("ACH_WrongOrder10");
                            SteamUserStats.StoreStats();
                        }
                        catch { Debug.LogWarning("Could not find steamworks");}
                    }
                    SteamUserStats.StoreStats();
                }
                else
                {
                    for (int i = 0; i < currentBag.foodItems.Count; i++)
                    {
                        // Items must match position by position, so both lists have to be in the
                        // same order.
                        if(currentBag.foodItems[i] != burgerFarmManager.instance.currentOrder[i])
                        {
                            source.clip = sounds[1];
                            source.Play();
                            Destroy(currentBag.gameObject);
                            switch(progressManager.instance.language)
                        {
                            case "English":
                                dailyInfractionBoardScript.instance.AddInfractions("• Wrong type of food given to lobby customer");
                                break;
                            case "Spanish":
                                dailyInfractionBoardScript.instance.AddInfractions("• Le has dado el pedido equivocado a un cliente.");
                                break;
                            case "Portuguese":
                                dailyInfractionBoardScript.instance.AddInfractions("• Tipo de comida errado entregue a um cliente no saguão");
                                break;
                            case "Russian":
                                dailyInfractionBoardScript.instance.AddInfractions("• Дали клиенту в вестибюле не тот продукт");
                                break;
                            case "French":
                                dailyInfractionBoardScript.instance.AddInfractions("• Mauvaise commande livrée à un client de la salle");
                                break;
                            case "Turkish":
                                dailyInfractionBoardScript.instance.AddInfractions("• Lobi müşterisine yanlış yiyecek verildi");
                                break;
                            case "Simplified Chinese":
                                dailyInfractionBoardScript.instance.AddInfractions("• 给堂食顾客上错餐食");
                                break;
                            case "Traditional Chinese":
                                dailyInfractionBoardScript.instance.AddInfractions("• 給大廳顧客上錯食物種類");
                                break;
                            case "Korean":
                                dailyInfractionBoardScript.instance.AddInfractions("• 로비 손님에게 잘못된 유형의 음식 서빙");
                                break;
                            case "Japanese":
                                dailyInfractionBoardScript.instance.AddInfractions("• 間違った食べ物を渡した");
                                break;
                            case "German":
                                dailyInfractionBoardScript.instance.AddInfractions("• Lobby-Kunden mit falschem Essen bedient");
                                break;
                            case "Italian":
                                dailyInfractionBoardScript.instance.AddInfractions("• Tipo di cibo sbagliato dato a un cliente all'ingresso");
                                break;
                            case "Polish":
                                dailyInfractionBoardScript.instance.AddInfractions("• Złe zamówienie wydane klientowi z sali");
                                break;
                        }
                            dailyInfractionBoardScript.instance.AddStrike();
                            
                            Instantiate(Resources.Load<GameObject>("Particles/Sad"), particleSpawn.transform.position, Quaternion.identity);
                            orderTimerScript.instance.timer = 120;
                            // On this path the stat update also sits inside the try, so if the
                            // first Steam call throws, neither the saved count nor wrongOrders
                            // increases.
                            try {
                                SteamUserStats.SetAchievement("ACH_WrongOrder");

                                int tempWrongOrders = FileBasedPrefs.GetInt("Stat_WrongOrders",0) + 1;
                                FileBasedPrefs.SetInt("Stat_WrongOrders",tempWrongOrders);
                                if(tempWrongOrders >= 5) {
                                    SteamUserStats.SetAchievement("ACH_WrongOrder5");
                                    SteamUserStats.StoreStats();
                                }
                                if(tempWrongOrders >= 10) {
                                    SteamUserStats.SetAchievement("ACH_WrongOrder10");
                                    SteamUserStats.StoreStats();
                                }
                                SteamUserStats.StoreStats();
                                progressManager.instance.wrongOrders++;
                            }
                            catch{
                                Debug.Log("Steamworks not initialized");
                            }
                            // Returns at the first mismatched item because the bag has already
                            // been destroyed.
                            return;
                        }
                    }

                    // Success expects overflowCustomers to hold at least one entry; its first
                    // entry is removed and the rest move up.
                    burgerFarmManager.instance.overflowCustomers.RemoveAt(0);
                    burgerFarmManager.instance.MoveAllCustomersUp();

                    burgerFarmManager.instance.totalCustomersServed++;
                    // Random.Range with ints excludes the upper bound, so the base is 8 or 9; on
                    // day 3 the pay is 14 or 15.
                    int val = Random.Range(8, 10) + (progressManager.instance.currentDay * 2);
                    playerHudScript.instance.AddMoney(val);
                    burgerFarmManager.instance.dailyMoneyTotal += val;

                    source.clip = sounds[0];
                    source.Play();

                    registerScreenScript.instance.ClearOrder();
                    // Marked unusable and made kinematic, the bag rides at the customer's holding
                    // spot as they leave.
                    currentBag.usable = false;
                    currentBag.GetComponent<Rigidbody>().isKinematic = true;
                    currentBag.transform.parent = currentCustomer.bagHoldingSpot.transform;
                    currentBag.transform.localPosition = Vector3.zero;

                    currentCustomer.LeaveRestaurant();
                    // Dropped once the customer is sent away; customerWaiting stays true until
                    // OnTriggerExit sees them leave.
                    currentCustomer = null;
                    orderTimerScript.instance.ClearOrderTimer();

                    dailyInfractionBoardScript.instance.AddCustomerServed();
                    dailyInfractionBoardScript.instance.AddDailyIncome();
                    Instantiate(Resources.Load<GameObject>("Particles/Happy"), particleSpawn.transform.position, Quaternion.identity);
                    progressManager.instance.correctOrders += 1;
                }
            }
        }
    }

    /// <summary>
    /// Completes the current order without a bag: it pays only into the daily total, 8 or 9 with no
    /// day bonus and nothing added to the HUD, and needs currentCustomer to be set. On day 0 it
    /// also sets the manager's shift timer to 2.
    /// </summary>
    public void FakeFulfill() {
            burgerFarmManager.instance.overflowCustomers.RemoveAt(0);
            burgerFarmManager.instance.MoveAllCustomersUp();

            burgerFarmManager.instance.totalCustomersServed++;
            burgerFarmManager.instance.dailyMoneyTotal += Random.Range(8, 10);

            source.clip = sounds[0];
            source.Play();

            registerScreenScript.instance.ClearOrder();
            currentCustomer.LeaveRestaurant();
            currentCustomer = null;
            orderTimerScript.instance.ClearOrderTimer();

            dailyInfractionBoardScript.instance.AddCustomerServed();
            dailyInfractionBoardScript.instance.AddDailyIncome();
            if (progressManager.instance.currentDay == 0)
            {
                burgerFarmManager.instance.shiftTimer = 2;
            }
    }
    /// <summary>
    /// A customer leaving the trigger clears both this zone's flag and the manager's hasCustomer.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "Customer")
        {
            customerWaiting = false;
            burgerFarmManager.instance.hasCustomer = false;
        }
    }
}
