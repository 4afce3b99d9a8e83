/*
 * Runs a hostile creature on a NavMeshAgent as a state machine. Start sets its timers and fires
 * the wake animation, but nothing else moves until WakeUp starts the Charlie coroutine and sets
 * awake. From then on, Update casts a sight ray every frame and updates canSeePlayer,
 * hasSeenPlayer and the lastPositions trail. Once per frame, the coroutine reads those flags plus
 * heardSomething and distance, then calls SwitchBehavior, which stores the state and also does
 * that state's per-frame work. InvestigateNoise, Attack, Hatch, Footstep and Kill are entry points
 * for other code, and destroying the component in Kill ends the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class evilCharlieAI : MonoBehaviour
{
    /// <summary>
    /// The current state is mirrored in behavior. Switching to sleep only prints, idle and dead do
    /// nothing, and wake, layegg and attack only fire animation triggers. The remaining states
    /// steer the agent.
    /// </summary>
    public enum Behaviors
    {
        sleep,
        wake,
        idle,
        chase,
        wander,
        investigate,
        searching,
        layegg,
        attack,
        dead,
        seekfood,
        naptime
    }
    #region singleton
    /// <summary>
    /// Each Awake overwrites instance, so if several of these exist in a scene, the last one to
    /// wake is the one other scripts reach.
    /// </summary>
    private void Awake()
    {
        instance = this;
    }
    public static evilCharlieAI instance;
    #endregion
    /// <summary>
    /// Raised by one for each sandwich destroyed in OnTriggerEnter.
    /// </summary>
    public int totalBurgersEaten;
    //References
    private Animator anim;
    private UnityEngine.AI.NavMeshAgent agent;
    private GameObject player;
    private GameObject LOS;
    [SerializeField] private GameObject egg;
    [SerializeField] private GameObject eggSource;
    [SerializeField] private AudioClip[] footsteps;
    [SerializeField] private AudioSource footstepSource;
    [SerializeField] private AudioSource scream;
    [SerializeField] private AudioSource screamEnd;
    [SerializeField] private AudioSource idleSounds;
    /// <summary>
    /// Target for investigate. InvestigateNoise assigns it after calling SwitchBehavior, so the new
    /// spot takes effect on the coroutine's next investigate pass.
    /// </summary>
    private Vector3 eggTriggerLocation;
    public bool dead;
    [SerializeField] private AudioSource deathScream;
    private Coroutine charlie;
    // Stimuli
    [Header("Stimuli")]
    public bool canSeePlayer;
    public bool hasSeenPlayer;
    public bool heardSomething;
    /// <summary>
    /// Seconds Charlie keeps remembering the player after losing sight. It is held at 5 while the
    /// player is visible.
    /// </summary>
    public float memoryCounter;
    /// <summary>
    /// Shared countdown for wander and investigate. It only drops while the agent is standing
    /// still, so it measures seconds of pausing, not of walking.
    /// </summary>
    public float wanderWait;
    public float searchTimer;
    /// <summary>
    /// Seconds of wandering before an egg is laid. Random.Range with int arguments excludes the
    /// upper bound, so the first wait is 25 to 44 seconds and later ones are 45 to 64.
    /// </summary>
    public float hatchTimer;
    public float distance;
    private float lastPosTimer;
    //Brain
    [Header("Charlie Brain")]
    public float vision;
    /// <summary>
    /// Trail of sighted player positions, holding at most four. Once it holds four, each new entry
    /// is appended and the oldest is removed.
    /// </summary>
    [SerializeField] public List<Vector3> lastPositions;
    //State Machine
    [Header("Behavioral State Control")]
    public bool awake;
    [SerializeField] private GameObject eatSpot;
    [SerializeField] private GameObject nestSpot;
    public bool hasEaten;

    public Behaviors behavior;
    /// <summary>
    /// These assignments replace whatever the Inspector held. The agent is taken from this object
    /// or a parent. The player and the sight origin are found by object name, so renaming either
    /// object breaks vision and every distance check.
    /// </summary>
    void Start()
    {
        anim = GetComponent<Animator>();
        agent = GetComponentInParent<UnityEngine.AI.NavMeshAgent>();
        player = GameObject.Find("Main Character");
        LOS = GameObject.Find("Charlie LOS");

        wanderWait = 5f;
        vision = 14f;
        searchTimer = 10f;
        lastPosTimer = 1f;
        hatchTimer = Random.Range(25, 45);
        SwitchBehavior(Behaviors.wake);

    }
    /// <summary>
    /// Animation runs every frame, even before waking. Sight and distance are refreshed only once
    /// awake, and distance feeds both the coroutine's attack range and Attack.
    /// </summary>
    void Update()
    {
        AnimationHandling();
        if (awake)
        {
            CharlieVision();
            distance = Vector3.Distance(transform.position, player.transform.position);
        }

        if (dead)
        {
            if (!scream.isPlaying)
            {
                scream.Stop();
            }
            if (!screamEnd.isPlaying)
            {
                screamEnd.Stop();
            }
        }
    }

    /// <summary>
    /// The ray runs from the LOS object toward the player and stops at vision units. The player
    /// counts as seen only when the first collider hit within that range belongs to the object
    /// named Main Character, so anything in between blocks sight.
    /// </summary>
    private void CharlieVision()
    {
        Debug.DrawRay(LOS.transform.position, player.transform.position - LOS.transform.position, Color.red, 1f);
        if (Physics.Raycast(LOS.transform.position, player.transform.position - LOS.transform.position, out RaycastHit hitInfo, vision))
        {
            if (hitInfo.transform.name == "Main Character")
            {
                canSeePlayer = true;
                hasSeenPlayer = true;
                // Seeing the player resets memory and drops any pending noise, so sight always
                // outranks investigating.
                memoryCounter = 5f;
                heardSomething = false;
            }
            else
            {
                canSeePlayer = false;
            }
        }
        else
        {
            canSeePlayer = false;
        }

        if (canSeePlayer)
        {
            LastKnownPos();
        }

        // memoryCounter is reset to 5 on every visible frame, so this countdown only makes headway
        // after sight is lost. Five seconds later hasSeenPlayer clears and the coroutine stops
        // searching.
        if (hasSeenPlayer)
        {
            memoryCounter -= Time.deltaTime;
            if (memoryCounter <= 0)
            {
                // This final call only stores a position if the one-second trail timer happens to
                // run out on the same frame.
                LastKnownPos();
                memoryCounter = 5f;
                hasSeenPlayer = false;
            }
        }
    }
    /// <summary>
    /// The timer only advances when this is called, which is while the player is visible. One
    /// position is therefore stored per second of visible time; for example, three seconds in view
    /// adds three entries.
    /// </summary>
    private void LastKnownPos()
    {
        if (lastPosTimer > 0f)
        {
            lastPosTimer -= Time.deltaTime;
        }

        if (lastPosTimer <= 0f)
        {
            // With Count at 3, the else branch brings it to 4. From then on, add-then-remove keeps
            // it at 4.
            if (lastPositions.Count > 3)
            {
                lastPositions.Add(player.transform.position);
                lastPositions.RemoveAt(0);
            }
            else
            {
                lastPositions.Add(player.transform.position);
            }
            lastPosTimer = 1f;
        }
    }

    /// <summary>
    /// The coroutine calls this every frame, not just on a change of state. The wander, investigate
    /// and searching cases therefore act as per-frame ticks, and their timers use Time.deltaTime.
    /// behavior is set first, so after a nested call the last state switched to is the one
    /// recorded.
    /// </summary>
    public void SwitchBehavior(Behaviors b)
    {
        behavior = b;
        switch (b)
        {
            case Behaviors.sleep: //He idly sleeps in his nest
                print("Charlie is sleeping");
                break;
            case Behaviors.wake: //Once activated from idle, he'll exit out of lethargy
                anim.SetTrigger("Wake");
                print("Charlie Woke Up");
                break;
            case Behaviors.chase: //He sees player, chase that bitch!
                // 7.6 falls in AnimationHandling's run band (above 6, up to 8). The destination is
                // re-sent each frame so Charlie follows the moving player.
                agent.speed = 7.6f;
                agent.SetDestination(player.transform.position);
                // The music script is optional. Checking chaseb avoids switching it again on every
                // chase frame.
                if (charlieMusicScript.instance != null)
                {
                    if (!charlieMusicScript.instance.chaseb)
                    {
                        charlieMusicScript.instance.Switch(true);
                    }
                }

                if (!scream.isPlaying)
                {
                    scream.Play();
                }

                break;
            case Behaviors.wander: //Idle state, he's, you know, walkin' around... looking for sammich scraps
                agent.speed = 4f;
                // Speed 4 selects the walk animation. A new point is chosen only when the agent
                // has no usable path and has stood still for the full wait, for example after
                // arriving and then pausing five seconds.
                if (wanderWait > 0f)
                {
                    if (agent.velocity.sqrMagnitude <= 0)
                    {
                        wanderWait -= Time.deltaTime;
                    }
                }

                if (!agent.hasPath || agent.pathStatus == UnityEngine.AI.NavMeshPathStatus.PathPartial || agent.pathStatus == UnityEngine.AI.NavMeshPathStatus.PathInvalid)
                {
                    if (wanderWait <= 0f)
                    {
                        // Picks a random point up to 25 units from the player and snaps it to the
                        // nearest NavMesh position within 25 units on area mask 1, so wandering
                        // stays around the player.
                        UnityEngine.AI.NavMesh.SamplePosition(player.transform.position + Random.insideUnitSphere * 25f, out UnityEngine.AI.NavMeshHit hit, 25, 1);
                        agent.SetDestination(hit.position);
                        wanderWait = 5f;
                    }
                }
                // Sent on every wander frame, unlike the guarded switch in chase.
                if (charlieMusicScript.instance != null)
                {
                    charlieMusicScript.instance.Switch(false);
                }
                // Swaps the chase scream for its ending clip on the first frame Charlie is not
                // chasing.
                if (scream.isPlaying)
                {
                    scream.Stop();
                    screamEnd.Play();
                }
                break;
            case Behaviors.investigate: //If he heard a sound, he'll go and check it, try to wander about it
                agent.speed = 6f;
                // Speed 6 selects jog. InvestigateNoise sets wanderWait to 6, so after six seconds
                // of standing at the noise, Charlie forgets it, heads for a point sampled 50 to
                // 149 units away and drops into wander.
                agent.SetDestination(eggTriggerLocation);
                if (wanderWait > 0f)
                {
                    if (agent.velocity.sqrMagnitude <= 0)
                    {
                        wanderWait -= Time.deltaTime;
                    }
                }

                if (wanderWait <= 0f)
                {
                    heardSomething = false;
                    UnityEngine.AI.NavMesh.SamplePosition(Random.insideUnitSphere * Random.Range(50, 150) + transform.position, out UnityEngine.AI.NavMeshHit hit, Random.Range(50, 150), 1);
                    agent.SetDestination(hit.position);
                    wanderWait = 5f;
                    // heardSomething is already false, so the coroutine also picks wander on its
                    // next pass.
                    SwitchBehavior(Behaviors.wander);
                }
                break;
            case Behaviors.searching: //If he's seen the player before, but can't see them now, search
                agent.speed = 6f;
                // searchTimer only runs down while moving and wraps back to 10 on reaching zero.
                if (agent.velocity.sqrMagnitude > 0)
                {
                    searchTimer -= Time.deltaTime;
                    if (searchTimer <= 0f)
                    {
                        searchTimer = 10f;
                    }
                }

                // When the current path is used up, Charlie heads to a random remembered position;
                // Random.Range with ints gives an index from 0 to Count-1. With no trail, he picks
                // a spot sampled 15 to 24 units from himself.
                if (!agent.hasPath)
                {
                    if (lastPositions.Count > 0)
                    {
                        agent.SetDestination(lastPositions[Random.Range(0, lastPositions.Count)]);
                    }
                    else
                    {
                        UnityEngine.AI.NavMesh.SamplePosition(Random.insideUnitSphere * Random.Range(15, 25) + transform.position, out UnityEngine.AI.NavMeshHit hit, Random.Range(15, 25), 1);
                        agent.SetDestination(hit.position);
                    }
                }
                break;
            case Behaviors.layegg: //Every or so seconds, will reach back into his body and pull out an egg
                // Only fires the animation trigger. The egg itself is spawned in Hatch.
                anim.SetTrigger("LayEgg");
                break;
            case Behaviors.attack:
                anim.SetTrigger("Attack");
                break;
            case Behaviors.seekfood:
                agent.SetDestination(eatSpot.transform.position);
                break;
            case Behaviors.idle:
            case Behaviors.dead:
                break;
            case Behaviors.naptime:
                agent.SetDestination(nestSpot.transform.position);
                break;
        }
    }

    /// <summary>
    /// Decides the state once per frame, after rendering, in priority order: eaten, dead, player in
    /// sight within 4 units, in sight farther off, remembered, noise heard, otherwise wander. For
    /// example, a player seen at 3.5 units gives attack and stops the agent, while one seen at 10
    /// units gives chase.
    /// </summary>
    IEnumerator Charlie()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();
            if (!hasEaten)
            {
                if (!dead)
                {
                    if (canSeePlayer)
                    {
                        if (distance <= 4f)
                        {
                            SwitchBehavior(Behaviors.attack);
                            agent.isStopped = true;
                        }
                        else
                        {
                            SwitchBehavior(Behaviors.chase);
                            agent.isStopped = false;
                        }
                    }
                    else
                    {
                        if (hasSeenPlayer)
                        {
                            SwitchBehavior(Behaviors.searching);
                            agent.isStopped = false;
                        }
                        else
                        {
                            if (!heardSomething)
                            {
                                if (scream.isPlaying)
                                {
                                    scream.Stop();
                                    screamEnd.Play();
                                }
                                SwitchBehavior(Behaviors.wander);
                                // hatchTimer drops only on wandering frames. When it expires, the
                                // layegg trigger fires once and the state returns to wander on the
                                // next pass.
                                if (hatchTimer > 0)
                                {
                                    hatchTimer -= Time.deltaTime;
                                }
                                if (hatchTimer <= 0f)
                                {
                                    SwitchBehavior(Behaviors.layegg);
                                    hatchTimer = Random.Range(45, 65);
                                }
                                agent.isStopped = false;
                            }
                            else
                            {
                                if (scream.isPlaying)
                                {
                                    scream.Stop();
                                    screamEnd.Play();
                                }
                                SwitchBehavior(Behaviors.investigate);
                                agent.isStopped = false;
                            }
                        }
                    }
                }
                else
                {
                    // Once dead, each pass only waits an extra frame and switches no behavior.
                    yield return null;
                }
            }
            else
            {
                // After eating, every stimulus is ignored. Charlie walks to the nest, and the
                // sleep trigger fires on each frame he is standing still.
                agent.SetDestination(nestSpot.transform.position);
                if (agent.velocity.sqrMagnitude <= 0f)
                {
                    anim.SetTrigger("Sleep");
                }
            }
        }
    }
    /// <summary>
    /// Maps agent speed to one of three bools: up to 4 is walk, above 4 up to 6 is jog, above 6 up
    /// to 8 is run. A speed above 8 leaves the bools unchanged, and a stopped agent clears all
    /// three.
    /// </summary>
    private void AnimationHandling()
    {
        if (!dead)
        {
            if (agent.velocity.sqrMagnitude <= 0f)
            {
                anim.SetBool("Walk", false);
                anim.SetBool("Jog", false);
                anim.SetBool("Run", false);
            }
            else
            {
                if (agent.speed <= 4f)
                {
                    anim.SetBool("Walk", true);
                    anim.SetBool("Jog", false);
                    anim.SetBool("Run", false);
                }
                if (agent.speed > 4f && agent.speed <= 6f)
                {
                    anim.SetBool("Walk", false);
                    anim.SetBool("Jog", true);
                    anim.SetBool("Run", false);
                }
                if (agent.speed > 6f && agent.speed <= 8f)
                {
                    anim.SetBool("Walk", false);
                    anim.SetBool("Jog", false);
                    anim.SetBool("Run", true);
                }
            }
        }
    }
    /// <summary>
    /// Allows six seconds of standing still at the spot before investigate gives up, one more than
    /// the usual five. The flag makes the coroutine choose investigate unless the player is seen or
    /// remembered.
    /// </summary>
    public void InvestigateNoise(Vector3 loc)
    {
        wanderWait = 6f;
        heardSomething = true;
        SwitchBehavior(Behaviors.investigate);
        eggTriggerLocation = loc;
    }
    /// <summary>
    /// Starts the decision loop and enables the vision and distance updates in Update. Each call
    /// starts one more copy of the loop.
    /// </summary>
    public void WakeUp()
    {
        charlie = StartCoroutine(Charlie());
        awake = true;
    }
    /// <summary>
    /// Loads the egg prefab from Resources on each call and spawns it at eggSource with no
    /// rotation.
    /// </summary>
    public void Hatch() //This is called via Animation
    {
        Instantiate(Resources.Load<GameObject>("Objects/Charlie Egg"), eggSource.transform.position, Quaternion.identity);
    }
    /// <summary>
    /// Distance is checked again when this runs, so a player who has moved beyond 4 units takes no
    /// damage.
    /// </summary>
    public void Attack()
    {
        if (distance <= 4f)
        {
            if (!playerHudScript.instance.dead)
            {
                playerHudScript.instance.RemoveHealth(1, "normal");
            }
        }
    }
    public void Footstep()
    {
        footstepSource.clip = footsteps[Random.Range(0, footsteps.Length)];
        footstepSource.Play();
    }
    /// <summary>
    /// dead is set first so Update and AnimationHandling stop using the agent. The defeatcharlie
    /// key is saved as 1, and destroying this component also stops the Charlie coroutine.
    /// </summary>
    public void Kill()
    {
        dead = true;
        Destroy(agent);
        anim.SetTrigger("Dead");
        oob3Manager.instance.OpenLastDoor(true);
        FileBasedPrefs.SetInt("defeatcharlie", 1);
        scream.Stop();
        screamEnd.Stop();
        idleSounds.Stop();
        deathScream.Play();
        Destroy(this);
    }
    /// <summary>
    /// Only an object named exactly Poppin Pork Sandwich is eaten; it is destroyed and counted.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Poppin Pork Sandwich")
        {
            Destroy(other.transform.gameObject);
            totalBurgersEaten += 1;
        }
    }
}
