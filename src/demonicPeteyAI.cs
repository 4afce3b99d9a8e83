/*
 * Runs a boss that sleeps until woken, then repeatedly throws burgers at the player or roars, and
 * spawns minions up to a cap. InitBehavior is the single entry point for each state, and the two
 * looping coroutines started on waking call back into it. Update switches to the explosion once
 * totalMeals reaches three. Waking and defeat are saved through FileBasedPrefs, and a save that
 * was woken but not defeated re-powers the boxes and wakes the boss again on load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using RootMotion.FinalIK;
using GameManagement;

public class demonicPeteyAI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other objects can reach the boss; if there are several instances, the last
    /// one to run Awake is kept.
    /// </summary>
    public static demonicPeteyAI instance;
    public enum Behavior
    {
        sleep,
        awake,
        idle,
        laugh,
        throwburger,
        eat,
        explode
        
    }

    public Animator anim;
    
    private GameObject player;

    [HeaderAttribute("Object Reference")]
    [SerializeField] private GameObject thrownBurgerPosition;
    [SerializeField] private GameObject fakeBurger, healthyPetey, deadPetey, tunnel;
    [SerializeField] private LookAtIK lookatIk;
    [SerializeField] private GameObject bellyExplosionFX;
    [SerializeField] private GameObject justMesh;
    [SerializeField] private SphereCollider colSphere;
    [SerializeField] private GameObject deadBellySmoke;
    private Coroutine peteyMainBehavior, minionSpawnBehavior;

    private GameObject LOS;

    /// <summary>
    /// Meals fed to the boss; reaching 3 triggers the explosion in Update.
    /// </summary>
    public int totalMeals;

    /// <summary>
    /// Cap on how many minions the customers list may hold; each eat raises it by 3.
    /// </summary>
    public int difficultyMultiplier;

    /// <summary>
    /// Set once the explosion starts, so Update triggers it only once and minion spawning stops.
    /// </summary>
    public bool dead;

    public Behavior behavior;

    [SerializeField] private GameObject[] minionSpawnLocs;
    [SerializeField] private ParticleSystem spit;
    public bool awake;

    /// <summary>
    /// Count of every minion ever spawned; unlike customers, this class never lowers it.
    /// </summary>
    public int totalMinions;
    [SerializeField] private GameObject sleepTarp, wakeTarp;
    /// <summary>
    /// Minions currently tracked. Spawning compares its size with difficultyMultiplier, and the
    /// explosion works through it from the front.
    /// </summary>
    [SerializeField] public List<GameObject> customers;

    [HeaderAttribute("Sound Information")] 
    [SerializeField] private AudioClip[] laughSounds;
    [SerializeField] private AudioSource peteyLaugh;
    [SerializeField] private AudioSource peteyRoar;
    [SerializeField] private AudioClip[] peteyRoarClips;
    [SerializeField] private AudioSource peteyDeathSound;
    [SerializeField] private AudioSource peteyEatSource;
    [SerializeField] private AudioClip[] peteyEatSounds;
    [SerializeField] private AudioSource currentMusic, resolution;
    [SerializeField] private AudioClip[] boobPeelSounds;
    [SerializeField] private AudioSource boobPeel;
    [SerializeField] private AudioSource preMusic, postMusic;
    void Awake(){
        instance = this;
    }
    void Start()
    {
        // In the City scene the boss wakes immediately. Elsewhere it starts asleep, with head
        // tracking off and the pre-fight music playing.
        if(SceneManager.GetActiveScene().name== "City"){
            player = GameObject.Find("Camera");
            LOS = GameObject.Find("LOS");
            InitBehavior(Behavior.awake);
        }else{
            awake = false;
            lookatIk.enabled = false;
            difficultyMultiplier = 1;
            anim = GetComponent<Animator>();
            player = GameObject.Find("Camera");
            LOS = GameObject.Find("LOS");
            preMusic.Play();
        }
        // A save that woke the boss but has not beaten it restarts the fight through the power
        // boxes.
        if(FileBasedPrefs.GetInt("AwokePetey", 0) == 1 && progressManager.instance.defeatPetey == 0){
            StartCoroutine(TimedRespawn());
        }
        // Runs after both branches, so the cap always starts at 5.
        difficultyMultiplier = 5;
    }

    public void VomitPatties(){
    }

    IEnumerator Vomit(){
        for(int i = 0; i < 10; i++){
            yield return new WaitForSeconds(0.3f);
            if(Random.Range(0,2) == 1){
                GameObject ham = Instantiate(Resources.Load<GameObject>("Food/Evil Ham"),thrownBurgerPosition.transform.position, Quaternion.identity);
                Rigidbody ham_rb = ham.GetComponent<Rigidbody>();
                ham_rb.AddForce((player.transform.position-ham.transform.position+Vector3.down*0.3f).normalized*1500);
                ham_rb.AddTorque(Random.insideUnitSphere * Random.Range(15,25));
            }
        }
    }

    /// <summary>
    /// Waits 1 s, then calls Interact on each power box with 1 s between calls; with three boxes,
    /// the last one is hit at about 4 s. The wake is skipped if the boss is already awake, which
    /// keeps the two loops from starting twice.
    /// </summary>
    IEnumerator TimedRespawn(){
        yield return new WaitForSeconds(1f);
        for(int i = 0; i < powerBoxManager.instance.boxes.Length; i++){
            yield return new WaitForSeconds(1f);
            powerBoxManager.instance.boxes[i].Interact();
        }
        if(!awake){
            InitBehavior(Behavior.awake);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // dead is set before InitBehavior, so the explode branch runs on one frame only even
        // though totalMeals stays at 3 or more.
        if(totalMeals>=3 && !dead){
            dead = true;
            awake = false;
            InitBehavior(Behavior.explode);
        }
    }

    public void InitBehavior(Behavior behave)
    {
        switch(behave)
        {
            case Behavior.awake:
                // The coroutine handles are kept so the explode case can stop both loops.
                peteyMainBehavior = StartCoroutine(ThrowBehavior());
                minionSpawnBehavior = StartCoroutine(MinionSpawn());
                anim.SetTrigger("Wake");
                behavior = Behavior.idle;
                currentMusic.Play();
                lookatIk.enabled = true;
                awake = true;
                anim.SetTrigger("Roar");
                sleepTarp.SetActive(false);
                wakeTarp.SetActive(true);
                preMusic.Stop();
                // Saved so that a reload resumes the fight through TimedRespawn.
                FileBasedPrefs.SetInt("AwokePetey", 1);
                break;
            case Behavior.idle:
                anim.SetBool("Idle", true);
                break;
            case Behavior.laugh:
                anim.SetTrigger("Laugh");
                break;
            case Behavior.throwburger:
                Debug.DrawRay(LOS.transform.position,player.transform.position-LOS.transform.position, Color.red, 0.25f);
                RaycastHit hit;
                // Casts a line-of-sight ray from the LOS object toward the camera, up to 150
                // units. Only a direct hit on Main Character earns a throw; a blocked or missed
                // ray makes the boss roar instead.
                if(Physics.Raycast(LOS.transform.position, player.transform.position-LOS.transform.position, out hit,150f)){
                    if(hit.transform.name == "Main Character"){
                        anim.SetTrigger("Throw");
                    }else{
                        anim.SetTrigger("Roar");
                        VomitPatties();
                    }
                } else {
                    anim.SetTrigger("Roar");
                    VomitPatties();
                }
                break;
            case Behavior.eat:
                anim.SetTrigger("Eat");
                // Random.Range with ints excludes the upper bound, so any index from 0 to Length -
                // 1 can be picked; the array needs at least one clip.
                peteyEatSource.clip = peteyEatSounds[Random.Range(0,peteyEatSounds.Length)];
                peteyEatSource.Play();
                // Eating makes the fight harder: starting from 5, one meal allows 8 minions and
                // two allow 11.
                difficultyMultiplier +=3;
                break;
            case Behavior.explode:
            lookatIk.enabled = false;
                // Stops the throw and spawn loops started on waking.
                StopCoroutine(peteyMainBehavior);
                StopCoroutine(minionSpawnBehavior);
                anim.SetTrigger("Explode");
                StartCoroutine(DestroyAllCustomers());
                DisappearFakeBurger();
                // Defeat is stored both in the prefs file and on the progress manager, which Start
                // reads to decide whether to respawn.
                FileBasedPrefs.SetInt("defeatpetey", 1);
                progressManager.instance.defeatPetey = 1;
                break;

        }
    }

    

    IEnumerator ThrowBehavior()
    {
        while(true)
        {
            // Every 7.4 s the boss attempts a throw, whatever animation is playing.
            yield return new WaitForSeconds(7.4f);
            InitBehavior(Behavior.throwburger);
        }
    }
   
    IEnumerator MinionSpawn()
    {
        while(true){
            // Every 3 s it spawns one minion at a random spawn point if the list is below the cap.
            // After death the loop keeps running until stopped, but spawns nothing.
            yield return new WaitForSeconds(3);
            if(!dead){
                if(customers.Count < difficultyMultiplier){
                    GameObject newMinion = Instantiate(Resources.Load<GameObject>("AI/Old Warehouse AI"), minionSpawnLocs[Random.Range(0,minionSpawnLocs.Length)].transform.position, Quaternion.identity);
                    totalMinions ++;
                    customers.Add(newMinion);
                }
        }
    }
    }


    public void Laugh(){
        peteyLaugh.clip = laughSounds[Random.Range(0, laughSounds.Length)];
        peteyLaugh.Play();
        spit.Play();
    }
    
    public void SpawnThrownBurger(){
        GameObject burger = Instantiate(Resources.Load<GameObject>("Throwable Burger"),thrownBurgerPosition.transform.position, Quaternion.identity);
        Rigidbody burger_rb = burger.GetComponent<Rigidbody>();
        // Aims at the camera with a 0.3 downward bias before normalizing, so the force is always
        // 2000 in magnitude. A player 10 units straight ahead gives a direction tilted down by
        // about 1.7 degrees.
        burger_rb.AddForce((player.transform.position-burger.transform.position+Vector3.down*0.3f).normalized*2000);
        burger_rb.AddTorque(Random.insideUnitSphere * Random.Range(15,25));
    }

    public void AppearFakeBurger(){
        fakeBurger.SetActive(true);
    }

    public void Roar(){
        anim.SetTrigger("Roar");
        peteyRoar.clip = peteyRoarClips[Random.Range(0,peteyRoarClips.Length)];
        peteyRoar.Play();
        spit.Play();
    }

    public void DisappearFakeBurger(){
        fakeBurger.SetActive(false);
    }

    /// <summary>
    /// Swaps the healthy model for the dead one, reveals the tunnel, the explosion effect and the
    /// smoke, and hides the fake burger.
    /// </summary>
    public void Explode(){
        healthyPetey.SetActive(false);
        deadPetey.SetActive(true);
        tunnel.SetActive(true);
        bellyExplosionFX.SetActive(true);
        deadBellySmoke.SetActive(true);
        DisappearFakeBurger();

        // The achievement call is wrapped in try/catch, so a missing Steam API only logs a message
        // and the rest of the explosion still completes.
        try {
        Steamworks.SteamUserStats.SetAchievement("ACH_Petey");
        Steamworks.SteamUserStats.StoreStats();
        } catch {
            Debug.Log("Could not find Steam API, skipping...");
        }
    }
    
    public void DeathSound(){
        peteyDeathSound.Play();
    }

    /// <summary>
    /// Clears any Roar trigger that is still set, so a queued roar does not play later. The awake
    /// case sets Roar right after Wake.
    /// </summary>
    public void ResetTrig(){
        anim.ResetTrigger("Roar");
    }

    /// <summary>
    /// Shows the plain mesh and turns off the sphere collider.
    /// </summary>
    public void JustMesh(){
        justMesh.SetActive(true);
        colSphere.enabled = false;
    }

    public void ResolveMusic(){
        resolution.Play();
        currentMusic.Stop();
        postMusic.Play();
    }

    public void BoobPeel(){
        boobPeel.clip = boobPeelSounds[Random.Range(0,boobPeelSounds.Length)];
        boobPeel.Play();
    }

    /// <summary>
    /// Waits 5 s after the explosion starts, then every 0.35 s tells the minion at index 0 to
    /// self-destruct, until the list is empty.
    /// </summary>
    IEnumerator DestroyAllCustomers(){
        yield return new WaitForSeconds(5);
        while(customers.Count > 0){
            yield return new WaitForSeconds(0.35f);
            customers[0].GetComponent<oldWarehouseAI>().SelfDestruct();
        }
    }
}
