/*
 * Runs the restaurant's day. It loads a shared restaurantManager asset that holds the food item
 * list and the current order, and it sets how many customers may come today from a random draw
 * plus the saved day number. It builds random orders that are shown on every register screen, then
 * sorted and stored, and it spawns customer prefabs at tagged spawn points. Contain turns a
 * lockdown mode on and off by closing the shutters, sounding alarms, swapping lights and
 * reflection probes and setting the objective; while the mode is on, SpawnCustomer refuses to
 * spawn. GenerateOrder reads the public spawned and in-restaurant counters, which this class
 * resets but does not increase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameManagement;

namespace Restaurant{
    public class restaurantManagement : MonoBehaviour
    {
        static restaurantManagement instance;
        restaurantManager rm;
        [SerializeField] registerScreenScript[] registerScreens;
        [SerializeField] GameObject[] customerSpawnPoints;
        [SerializeField] public GameObject[] customerLinePositions;
        [SerializeField] public GameObject waitPosition;

        [Header("Order timing and infractions")]
        public float orderTimer;
        public int incorrectOrders;

        GameObject happy;
        public bool restaurantCanBeOpened;
        public bool restaurantOpen;

        [SerializeField] GameObject assetContainmentShutters;
        MeshCollider shutterMesh;
        MeshRenderer shutterRenderer;
        public bool assetContainmentMode;
        [SerializeField] GameObject[] reflectionProbes;

        [SerializeField] AudioSource[] alarms;
        [SerializeField] AudioSource[] doorShut;
        [SerializeField] AudioSource[] doorOpen;
        [SerializeField] GameObject[] lightingFixtures;
        [SerializeField] GameObject happyText;

        public int totalCustomersToSpawn;
        public int totalCustomersSpawned;
        public int totalCorrectOrders;
        public int totalCustomersInRestaurant;
        public bool canSpawnCustomers;

        int currentDay;
        [SerializeField] GameObject playerShield;
        string lastItem;

        void Awake(){
            // The asset is a ScriptableObject loaded from Resources, so its order list is shared
            // state that can still hold an order from earlier use; it is cleared before any order
            // is made.
            rm = Resources.Load<restaurantManager>("Scriptable Assets/Restaurant Manager");
            rm.currentOrder.Clear();
            totalCustomersSpawned = 0;
        }

        void Start(){
            // currentDay is read once here and used by GenerateOrder's special case, while
            // GenerateDailyCustomers reads the pref again.
            currentDay = FileBasedPrefs.GetInt("CurrentDay", 0);
            // Replaces the serialized array with all objects tagged Spawnpoint. SpawnCustomer
            // needs at least one, because Random.Range(0, 0) returns 0 and indexing an empty array
            // throws.
            customerSpawnPoints = GameObject.FindGameObjectsWithTag("Spawnpoint");

            shutterMesh = assetContainmentShutters.GetComponent<MeshCollider>();
            shutterRenderer = assetContainmentShutters.GetComponent<MeshRenderer>();
            // Shutter collision and rendering start off and are turned on only by Contain(true).
            shutterMesh.enabled = false;
            shutterRenderer.enabled = false;

            happy = GameObject.Find("Evil Happy");

            GenerateDailyCustomers();
        }

        void GenerateDailyCustomers(){
            // The loop bound Random.Range(4, 6) is drawn again on every check, and each pass
            // overwrites totalCustomersToSpawn, so only the last draw counts: an integer from 3 to
            // 5, because the integer overload excludes the upper bound.
            for(int i = 0; i < Random.Range(4, 6); ++i){
                totalCustomersToSpawn = Random.Range(3, 6);
            }

            // The saved day is added on top of the draw; for example, a draw of 4 on day 2 gives 6
            // customers.
            totalCustomersToSpawn += FileBasedPrefs.GetInt("CurrentDay", 0);

            Debug.Log("Total Daily Customers Allowed: " + totalCustomersToSpawn);
        }

        public List<string> GenerateOrder()
        {
            List<string> a = new List<string>();

            int rand;

            // An order of 4 or 5 items is made only on day 3, when every customer for the day has
            // spawned and exactly one is inside; otherwise an order has 1 to 3 items.
            if(currentDay == 3 && totalCustomersInRestaurant == 1 && totalCustomersSpawned == totalCustomersToSpawn){
                rand = Random.Range(4, 6);
            } else {
                rand = Random.Range(1, 4); 
            }

            // Register screens are cleared first so that they show only this order's items.
            foreach(registerScreenScript rss in registerScreens){
                rss.ClearOrder();
            }

            for(int i = 0; i < rand; i++)
            {
                // Items are drawn with replacement, so an order can repeat an item; foodItems must
                // not be empty.
                string val = rm.foodItems[Random.Range(0, rm.foodItems.Count)];

                a.Add(val);

                lastItem = val;

                foreach(registerScreenScript rss in registerScreens){
                    rss.AddToOrder(val);
                }
            }

            

            rm.currentOrder.Clear();
            // The list is sorted only after the screens were filled, so the screens show items in
            // draw order while the stored and returned list is sorted. currentOrder becomes the
            // same list object that is returned, so a caller who changes it changes the shared
            // order too.
            a.Sort();
            rm.currentOrder = a;

            return a;
        }

        void Update(){}

        public void ClearOrder()
        {
                // Empties the shared order and every register screen; GenerateOrder does this
                // cleanup itself before it builds a new order.
                rm.currentOrder.Clear();

                foreach(registerScreenScript rss in registerScreens){
                    rss.ClearOrder();
                }
        }

        public void SpawnCustomer(bool ovrd)
        {
            // In containment mode nothing spawns and an error is logged instead.
            if(!assetContainmentMode){
                if(ovrd){
                    // Picks a random spawn point from those found in Start and spawns the customer
                    // with identity rotation.
                    Instantiate(Resources.Load<GameObject>("AI/Male Customer"), customerSpawnPoints[Random.Range(0, customerSpawnPoints.Length)].transform.position, Quaternion.identity);   
                } else {
                    Instantiate(Resources.Load<GameObject>("AI/Male Customer"), customerSpawnPoints[Random.Range(0, customerSpawnPoints.Length)].transform.position, Quaternion.identity);
                }
            } else {
                Debug.LogError("Cannot spawn customer because: Asset Containment Mode Enabled");
            }
        }


        //-----------ASSET CONTAINMENT CONTROLLERS------------//
        public void Contain(bool mode)
        {
            if(mode){
                assetContainmentMode = true;
                // The shutters close through the Animator's Close bool, while their collider and
                // renderer are enabled at once so they block the player immediately.
                assetContainmentShutters.GetComponent<Animator>().SetBool("Close", true);

                shutterMesh.enabled = true;
                shutterRenderer.enabled = true;

                happyText.SetActive(true);

                foreach(AudioSource alarm in alarms){
                    alarm.Play();
                }

                foreach(GameObject Lights in GameObject.FindGameObjectsWithTag("Light Switch")){
                    Lights.GetComponent<lightSwitchScript>().KillLights(true);
                }

                // lightingFixtures needs at least two entries: index 0 is active outside
                // containment and index 1 during it, and Contain(false) swaps them back.
                lightingFixtures[0].SetActive(false);
                lightingFixtures[1].SetActive(true);

                foreach(AudioSource door in doorShut){
                    // Each door sound gets a random pitch between 0.95 and 1.25, so the sounds
                    // playing together vary.
                    door.pitch = Random.Range(0.95f, 1.25f);
                    door.Play();
                }

                foreach(GameObject probes in reflectionProbes){
                    probes.SetActive(false);
                }

                UtilityScript.AssignObjective("Escape Happy by completing the order!");
            }

            if(!mode){
                assetContainmentMode = false;
                assetContainmentShutters.GetComponent<Animator>().SetBool("Close", false);
                // The shutter collider and renderer stay on until the delay coroutine turns them
                // off, so they remain while the open animation starts.
                StartCoroutine(delay());

                foreach(AudioSource alarm in alarms){
                    alarm.Stop();
                }

                foreach(GameObject Lights in GameObject.FindGameObjectsWithTag("Light Switch")){
                    Lights.GetComponent<lightSwitchScript>().KillLights(false);
                }

                foreach(AudioSource door in doorOpen){
                    door.pitch = Random.Range(0.95f, 1.25f);
                    door.Play();
                }

                happyText.SetActive(false);

                foreach(GameObject probes in reflectionProbes){
                    probes.SetActive(true);
                }

                lightingFixtures[1].SetActive(false);
                lightingFixtures[0].SetActive(true);
            }
        }

        IEnumerator delay()
        {
            // WaitForSeconds uses scaled time, so this wait stalls while Time.timeScale is 0.
            yield return new WaitForSeconds(2.0f);
            shutterMesh.enabled = false;
            shutterRenderer.enabled = false;
        }
    }
}
