using UnityEngine;
using UnityEngine.AI;
public class weirdCustomerAI : MonoBehaviour
{
    NavMeshAgent agent;
    Animator anim;
    /// <summary>
    /// Seconds left before leaving. It starts as a whole number from 15 to 29 because integer
    /// Random.Range excludes the maximum.
    /// </summary>
    public float timer;
    [SerializeField] AudioSource footstepSource;
    [SerializeField] AudioClip[] footstepSounds;
    public bool crawler;
    [SerializeField] AudioSource jumpScare;
    public bool stinger;
    public GameObject player;
    bool canBeSeen = false;
    // Start is called before the first frame update
    void Start()
    {
        //get the animator component
        anim = GetComponent<Animator>();
        //get the navmesh agent
        agent = GetComponent<NavMeshAgent>();
        //keep the weird customer active for a random amount of time
        timer = Random.Range(15, 30);
        //set the active player to the main camera
        player = GameObject.Find("Camera");
        //50/50 chance for this character spawning as a regular or a crawler
        if (Random.Range(0, 2) == 1)
        {
            crawler = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        AnimationControl();
        Logic();
       //if the customer is visible to the player and the jumpscare hasn't been activated:
        if (canBeSeen)
        {
            //raycast towards the player to see if there is anything obstructing the players vision of our potential threat
            if (Physics.Raycast(transform.position, player.transform.position - transform.position, out RaycastHit hit, Mathf.Infinity))
            {
                // The ray stops at the first collider, so the cue fires only when the object named
                // "Main Character" is hit before anything else.
                if (hit.transform.name == "Main Character")
                {
                    if (hit.distance <= 25)
                    {
                        if (!stinger)
                        {
                            //play the creepy noise 
                            playerHudScript.instance.HorrorCue();
                            // Set once so the cue plays a single time, and the customer then heads
                            // for the despawn point.
                            stinger = true;
                            agent.SetDestination(GameObject.Find("Despawn Customer").transform.position);
                        }
                    }
                }
            }
        }
    }
    void Logic()
    {
        timer -= Time.deltaTime;
        if (timer > 0)
        {
            // A new point is picked only when there is no path or the current one cannot fully
            // reach its goal.
            if (!agent.hasPath || agent.pathStatus == NavMeshPathStatus.PathPartial || agent.pathStatus == NavMeshPathStatus.PathInvalid)
            {
                //get a random point near the player to go to on the navmesh
                NavMesh.SamplePosition(player.transform.position + Random.insideUnitSphere * 15, out NavMeshHit destination, 15, 1);
                //go to it
                agent.SetDestination(destination.position);
            }
        }
        else
        {
            agent.SetDestination(GameObject.Find("Despawn Customer").transform.position);
        }
    }
    void AnimationControl()
    {
        //if the customer is moving, bring up the animation, else put it down
        if (agent.velocity.sqrMagnitude > 0)
        {
            if (!crawler)
            {
                anim.SetBool("Run", true);
            }
            if (crawler)
            {
                anim.SetBool("Crawl", true);
            }
        }
        else if (agent.velocity.sqrMagnitude <= 0)
        {
            anim.SetBool("Run", false);
            anim.SetBool("Crawl", false);
        }
    }
    //play a random footstep sound
    public void Footstep()
    {
        // The index stays within 0..Length-1, and an empty array throws.
        footstepSource.clip = footstepSounds[Random.Range(0, footstepSounds.Length)];
        footstepSource.Play();
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Main Character")
        {
            jumpScare.Play();
            agent.SetDestination(GameObject.Find("Despawn Customer").transform.position);
        }
    }
    /// <summary>
    /// Any camera rendering this object triggers this, so Update still raycasts before the cue.
    /// </summary>
    private void OnBecameVisible()
    {
        //the customer is now within the player's view
        canBeSeen = true;
    }
    private void OnBecameInvisible()
    {
        //the customer is no longer within the player's view
        canBeSeen = false;
    }
}
