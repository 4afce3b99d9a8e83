/*
 * Runs a three-slot fabricator. Objects with accepted tags that enter its trigger are parented to
 * display slots and eased into place. The third insertion starts a timed cook that destroys the
 * inputs, matches their sorted names against unlocked recipes and spawns the result. Inserted
 * names are written to the fab1 to fab3 keys in FileBasedPrefs as they arrive, spawned again at
 * startup, and cleared once a cook ends. Unlock flags come from progressManager two seconds after
 * start or whenever RecipeCheckExternal is called. isCooking, isLerp and totalItems together gate
 * insertions, so a new object is taken only after the previous one has finished easing and while
 * no cook is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class blueprintMachineScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last machine to wake is the one other scripts reach.
    /// </summary>
    public static blueprintMachineScript instance;

    [Header("Available Recipes")]
    [SerializeField] //The recipes that the machine currently has possible
    public List<blueprintRecipe> recipes;



    [Header("Current Items")]
    [SerializeField] //Items are stored in a list
    public List<GameObject> currentItems;
    /// <summary>
    /// A sorted snapshot of the inserted names, taken when fabrication starts, so recipe matching
    /// depends neither on insertion order nor on the objects still existing.
    /// </summary>
    private List<string> itemNames;

    [Header("Item Display Positions")]
    [SerializeField] //Items animate in depending on where they are put in and they'll move up to one of 3 positions
    private Animator itemDisplayRoot;
    [SerializeField]
    private GameObject itemSpawnPos;    //Item display positions are a parent of the fabricator object, their positions need to be smoothly dragged to if another is added
    /// <summary>
    /// Counts only insertions whose object had a Rigidbody. It picks both the next display slot and
    /// which slot LerpController eases into.
    /// </summary>
    public int totalItems;
    [SerializeField]
    private GameObject[] displayPositions;
    /// <summary>
    /// Counts down from 0.4 seconds while an insertion is easing. When it reaches zero the ease
    /// stops and the next insertion is allowed.
    /// </summary>
    private float lerpTimer;
    private bool isLerp;

    [Header("Fabricator Stuff")]
    [SerializeField]
    private Animator door;
    [SerializeField]
    private Light fabricatorLight;
    [SerializeField]
    private MeshRenderer microwaveEmission;
    [SerializeField]
    private Aura2API.AuraLight auraLight;   //Aura2 is used for some fancy lighting, that can be changed
    [SerializeField]
    public AudioSource doorOpen;
    [SerializeField]
    public AudioSource doorShut;
    [SerializeField]
    public AudioSource cook;
    [SerializeField]
    public AudioSource itemComplete;
    [SerializeField]
    public AudioSource floppySound;
    [SerializeField]
    private AudioClip[] cookSounds;
    [SerializeField]
    private ParticleSystem finishedSmoke;
    [SerializeField]
    private GameObject fakeFloppy;
    public bool isCooking;
    [SerializeField]
    private GameObject objectSpawnPoint;

    [Header("Recipes Unlocked")]
    public int rec0;
    public int rec1;
    public int rec2;    //All recipes are saved into their own ints
    public int rec3;    //set a flag for each recipe to be unlocked
    public bool canCraftRecipe0;
    public bool canCraftRecipe1;    //Recipe 1 = keypad hacker
    public bool canCraftRecipe2;    //Recipe 2 = Burger bomb
    public bool canCraftRecipe3;    //Recipe 3 = ChipFryer

    [Header("Debug Values")]
    public bool isBurgerBomb;
    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        // Created here rather than in the field declaration; BeginFabrication assumes it exists.
        itemNames = new List<string>();
        lerpTimer = 0.4f;
        // Both coroutines run side by side: unlocks are read after two seconds, while saved items
        // reappear in quarter-second steps.
        StartCoroutine(RecipeCheck());
        StartCoroutine(AttemptToLoadSavedItems());

    }

    public void SaveRecipes()
    {
    }

    public void LoadRecipes()
    {
        
    }

    /// <summary>
    /// Each saved name is tried under Food/ and then under Objects/. Resources.Load returns null
    /// when no prefab is at that path, and Instantiate then throws, which the empty catch swallows.
    /// So only the folder that holds the prefab yields an object, and the spawns land a quarter
    /// second apart at objectSpawnPoint.
    /// </summary>
    IEnumerator AttemptToLoadSavedItems()
    {
        try
        {
            Instantiate(Resources.Load<GameObject>("Food/" + FileBasedPrefs.GetString("fab1", "")), objectSpawnPoint.transform.position, Quaternion.identity);
        }
        catch
        {

        }

        yield return new WaitForSeconds(0.25f);

        try
        {
            Instantiate(Resources.Load<GameObject>("Food/" + FileBasedPrefs.GetString("fab2", "")), objectSpawnPoint.transform.position, Quaternion.identity);
        }
        catch
        {

        }

        yield return new WaitForSeconds(0.25f);

        try
        {
            Instantiate(Resources.Load<GameObject>("Food/" + FileBasedPrefs.GetString("fab3", "")), objectSpawnPoint.transform.position, Quaternion.identity);
        }
        catch
        {

        }

        yield return new WaitForSeconds(0.25f);

        try
        {
            Instantiate(Resources.Load<GameObject>("Objects/" + FileBasedPrefs.GetString("fab1", "")), objectSpawnPoint.transform.position, Quaternion.identity);
        }
        catch
        {

        }

        yield return new WaitForSeconds(0.25f);

        try
        {
            Instantiate(Resources.Load<GameObject>("Objects/" + FileBasedPrefs.GetString("fab2", "")), objectSpawnPoint.transform.position, Quaternion.identity);
        }
        catch
        {

        }

        yield return new WaitForSeconds(0.25f);

        try
        {
            Instantiate(Resources.Load<GameObject>("Objects/" + FileBasedPrefs.GetString("fab3", "")), objectSpawnPoint.transform.position, Quaternion.identity);
        }
        catch
        {

        }
        


        yield return null;

        

    }

    /// <summary>
    /// Lets other scripts re-read the unlocks, still after the same two-second wait.
    /// </summary>
    public void RecipeCheckExternal()
    {
        StartCoroutine(RecipeCheck());
    }


    IEnumerator RecipeCheck()
    {
        yield return new WaitForSeconds(2f);
        rec1 = progressManager.instance.rec1;
        rec2 = progressManager.instance.rec2;
        rec3 = progressManager.instance.rec3;

        // Flags are only ever set to true here, so once unlocked a recipe stays craftable for the
        // life of this object.
        if (rec1 == 1)
        {
            canCraftRecipe1 = true;     //These flags just enable whether the item can be spawnable.
        }
        if (rec2 == 1)
        {
            canCraftRecipe2 = true;
        }
        if (rec3 == 1)
        {
            canCraftRecipe3 = true;
        }
    }

    private void Update()
    {
        LerpController();
    }

    /// <summary>
    /// Only the newest insertion is eased: with totalItems 2, the object at index 1 moves toward
    /// displayPositions[1]. A lerp factor of deltaTime*8 closes about 13 percent of the remaining
    /// gap per frame at 60 frames per second, so over the 0.4 seconds (24 frames) roughly 3 percent
    /// of the distance is left. After that the object simply rides its parent slot.
    /// </summary>
    private void LerpController()
    {
        if (isLerp)     //Lerpmechanics
        {
            
            lerpTimer -= Time.deltaTime;
            switch (totalItems)
            {
                case 1:     //Lerpmechanics
                    currentItems[0].transform.position = Vector3.Lerp(currentItems[0].transform.position, displayPositions[0].transform.position, Time.deltaTime * 8.0f);
                    currentItems[0].transform.rotation = Quaternion.Slerp(currentItems[0].transform.rotation, displayPositions[0].transform.rotation, Time.deltaTime * 8.0f);
               
                    break;
                case 2:     //Lerpmechanics
                    currentItems[1].transform.position = Vector3.Lerp(currentItems[1].transform.position, displayPositions[1].transform.position, Time.deltaTime * 8.0f);
                    currentItems[1].transform.rotation = Quaternion.Slerp(currentItems[1].transform.rotation, displayPositions[1].transform.rotation, Time.deltaTime * 8.0f);
                
                    break;
                case 3:     //Lerpmechanics/cook when three items
                    currentItems[2].transform.position = Vector3.Lerp(currentItems[2].transform.position, displayPositions[2].transform.position, Time.deltaTime * 8.0f);
                    currentItems[2].transform.rotation = Quaternion.Slerp(currentItems[2].transform.rotation, displayPositions[2].transform.rotation, Time.deltaTime * 8.0f);
           
                    // Called on every frame of the third ease. BeginFabrication ignores calls once
                    // isCooking is true, so only the first call starts a cook.
                    BeginFabrication(false);

                    break;
            }

            if (lerpTimer <= 0)
            {
                lerpTimer = 0.4f;
                isLerp = false;
            }
        }
    }

    /// <summary>
    /// Rejects any object while three are held, while one is still easing, or during a cook.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (totalItems < 3 && !isLerp && !isCooking)      
               //checks to see if item is correct, moves it to the proper position
        {
            if (other.transform.tag == "Equippable" || other.transform.tag == "Finished Food Item" || other.transform.tag == "Sandwich Topping" || other.transform.tag == "Meat") //Allows only meat and ingredients items to be dropped in
            {
           
                // Only loose objects or those under the saved-item container are taken; an object
                // with any other parent is ignored.
                if (other.transform.parent == null ||  other.transform.parent.name == "Saved Item Container")
                {
                    // Stripping the (Clone) suffix makes the name match the prefab name that is
                    // saved to the fab keys and compared against recipe ingredients.
                    string str = other.transform.name.Replace("(Clone)", "");
                    other.transform.name = str;

                    RayFire.RayfireRigid rfr = other.transform.GetComponent<RayFire.RayfireRigid>();

                    if(rfr != null)
                    {
                        Destroy(rfr);
                    }



                    // totalItems is read before its increment, so the first object goes to slot 0
                    // and the third to slot 2.
                    other.transform.parent = displayPositions[totalItems].transform;
                   
                    // Clearing the tag stops the accepted-tag check from taking this object again.
                    other.transform.tag = "Untagged";

                    currentItems.Add(other.transform.gameObject);

                    Rigidbody rb = other.transform.GetComponent<Rigidbody>();
                    // Without a Rigidbody the object is still listed and parented, but totalItems
                    // and isLerp stay unchanged, so it takes no slot count and is not eased.
                    if (rb != null)
                    {
                        rb.isKinematic = true;
                        rb.useGravity = false;
                        totalItems++;
                        isLerp = true;
                    }

                    ES3AutoSave autoSave = other.transform.GetComponent<ES3AutoSave>();

                    // Removes the Easy Save auto-save component from the held object; its name is
                    // stored under a fab key below instead.
                    if (autoSave != null)
                    {
                        Destroy(autoSave);
                    }

                    // The key is chosen from totalItems as it stands after the increment above: the first
                    // item is 1.
                    if(totalItems == 1)
                    {
                    FileBasedPrefs.SetString("fab1",other.transform.name);
                    }

                     if(totalItems == 2)
                    {
                    FileBasedPrefs.SetString("fab2",other.transform.name);
                    }

                     if(totalItems == 3)
                    {
                    FileBasedPrefs.SetString("fab3",other.transform.name);
                    }
                }
            }
        }
    }

    /// <summary>
    /// With ovr false, a cook starts only when exactly three objects are listed and none is
    /// running; ovr true skips both checks. Names are copied and sorted before DestroyItems gets
    /// past its 0.8-second wait, so destroying the objects does not affect matching.
    /// </summary>
    public void BeginFabrication(bool ovr)
    {
        if(!ovr)
        {
        if(currentItems.Count == 3 && !isCooking)
        {
            doorShut.Play();
            isCooking = true;
            itemDisplayRoot.SetTrigger("Fabricate");
           
            // Cleared first so names from an earlier cook never mix in.
            itemNames.Clear();
            foreach(var item in currentItems)
            {
                itemNames.Add(item.name);
            }

            StartCoroutine(DestroyItems());
            // Sorting lets each recipe be checked by position: Cheese, Bun, Meat and Meat, Cheese,
            // Bun both become Bun, Cheese, Meat, as does the recipe list once it is sorted the
            // same way.
            itemNames.Sort();

            StartCoroutine(BeginCooking());
        }
        }


        else if(ovr)
        {
            doorShut.Play();
            isCooking = true;
            itemDisplayRoot.SetTrigger("Fabricate");

            

            StartCoroutine(DestroyItems());
            itemNames.Clear();
            foreach(var item in currentItems)
            {
                itemNames.Add(item.name);
            }
            
            itemNames.Sort();

            StartCoroutine(BeginCooking());
        }
    }

    /// <summary>
    /// Timeline from the call: the door animates, and after 0.5 s a random cook clip plays with the
    /// lights on. At 5.5 s the lights go out and recipes are matched. At 5.95 s smoke plays and the
    /// saved fab keys are cleared. DestroyItems runs alongside, removing the inputs at 0.8 s and
    /// reopening the machine at 6.3 s.
    /// </summary>
    IEnumerator BeginCooking()
    {
        door.SetBool("Cook", true);
        yield return new WaitForSeconds(0.5f);

        cook.clip = cookSounds[Random.Range(0, cookSounds.Length)];
        cook.Play();

        microwaveEmission.enabled = true;   //cooking process is on
        fabricatorLight.enabled = true;
        auraLight.enabled = true;
        yield return new WaitForSeconds(5);   

        door.SetBool("Cook", false);
        doorOpen.Play();

        fabricatorLight.enabled = false;
        auraLight.enabled = false;
        microwaveEmission.enabled = false;

        CompareItems(); //after items are inserted, we compare the recipes to what it needs

        yield return new WaitForSeconds(0.45f);

        finishedSmoke.Play();

        // Clearing the keys after the cook means a reload does not bring back inputs that were
        // already consumed.
        FileBasedPrefs.SetString("fab1", null);
        FileBasedPrefs.SetString("fab2", null);
        FileBasedPrefs.SetString("fab3", null);





    }

    /// <summary>
    /// Each unlocked recipe is tested independently against the same sorted names. Superfood is
    /// tested whether or not any flag is set, and names that match nothing spawn nothing.
    /// </summary>
    void CompareItems()
    {
        if (canCraftRecipe1)
        {
            CompareKeypad();
        }

        if (canCraftRecipe2)
        {
            CompareBurger();
        }

        if (canCraftRecipe3)
        {
            CompareChipFryer();
        }
        CompareSuperFood();

        
    }

    /// <summary>
    /// Copies recipe 0's ingredients, sorts them and compares the first three with itemNames. The
    /// first mismatch returns without spawning. Both lists need at least three entries or the
    /// indexing throws. On a match the bomb spawns at itemSpawnPos.
    /// </summary>
    void CompareBurger()
    {
        List<string> ingredientUnit = new List<string>(); ;

        foreach (string item in recipes[0].ingredients)
        {
            ingredientUnit.Add(item);
        }
        ingredientUnit.Sort();
        for (int i = 0; i < 3; i++)
        {
            if (itemNames[i] != ingredientUnit[i])
            {

                print("not a burger bomb...");
                return;
            }
        }
        
        print("We have a burger bomb!");
        Instantiate(Resources.Load<GameObject>("Crafted Items/Burger Bomb"), itemSpawnPos.transform.position, Quaternion.identity);
        itemComplete.Play();
        // Any exception from the Steam calls is caught and logged; the item has already spawned
        // and the sound played by then.
        try
        {
            Steamworks.SteamUserStats.SetAchievement("ACH_Burgerbomb");
            Steamworks.SteamUserStats.StoreStats();
        }
        catch
        {
            Debug.LogWarning("User is not connected to steam");
        }

    }

    /// <summary>
    /// Same matching as CompareBurger, against recipe 1, spawning the keypad hacker.
    /// </summary>
    void CompareKeypad()
    {
        List<string> ingredientUnit = new List<string>();
        
        foreach(string item in recipes[1].ingredients)
        {
            ingredientUnit.Add(item);
        }

        ingredientUnit.Sort();

        for (int i = 0; i < 3; i++)
        {
            if(itemNames[i] != ingredientUnit[i])
            {
                print("not a keypad hacker...");
                return;
            }
        }

        print("We have a keypad hacker!!");
        Instantiate(Resources.Load<GameObject>("Crafted Items/Keypad Hacker"), itemSpawnPos.transform.position, Quaternion.identity);
        itemComplete.Play();

        try
        {
            Steamworks.SteamUserStats.SetAchievement("ACH_Funkytown");
            Steamworks.SteamUserStats.StoreStats();
        }
        catch
        {
            Debug.LogWarning("User was not connected to steam");
        }
        
    }

     /// <summary>
     /// Same matching, against recipe 3; a match only plays the completion sound and spawns
     /// nothing.
     /// </summary>
     void CompareSuperFood()
    {
        List<string> ingredientUnit = new List<string>();
        
        foreach(string item in recipes[3].ingredients)
        {
            ingredientUnit.Add(item);
        }

        ingredientUnit.Sort();

        for (int i = 0; i < 3; i++)
        {
            if(itemNames[i] != ingredientUnit[i])
            {
                print("Not superfood");
                return;
            }


        }

        print("We have superfood!");
        itemComplete.Play();
       
    }

    /// <summary>
    /// Same matching, against recipe 2, spawning the chip fryer helmet; no achievement is set.
    /// </summary>
    void CompareChipFryer()
    {
        List<string> ingredientUnit = new List<string>(); ;

        foreach (string item in recipes[2].ingredients)
        {
            ingredientUnit.Add(item);
        }

        ingredientUnit.Sort();


        for (int i = 0; i < 3; i++)
        {
            if (itemNames[i] != ingredientUnit[i])
            {
                print("not a burger bomb...");
                return;
            }
        }

        print("We have a chip fryer!!");
        Instantiate(Resources.Load<GameObject>("Crafted Items/Chip Fryer Helmet"), itemSpawnPos.transform.position, Quaternion.identity);
        itemComplete.Play();


    }
    /// <summary>
    /// The objects are destroyed only after BeginFabrication has already captured their names.
    /// Resetting totalItems and isCooking at 6.3 seconds, after BeginCooking ends at 5.95, is what
    /// opens the trigger to new insertions again.
    /// </summary>
    IEnumerator DestroyItems()
    {
        yield return new WaitForSeconds(0.8f);
        foreach(var item in currentItems)
        {
            Destroy(item);
        }

        yield return new WaitForSeconds(5.5f);
        currentItems.Clear();
        totalItems = 0;
        isCooking = false;
    }


}
