/*
 * Wanders a NavMesh agent between random reachable points. If it touches the object named Main
 * Character, it plays a jump scare, takes one health through the HUD and destroys itself.
 */
using UnityEngine;
using UnityEngine.AI;

public class ventCustomerAI : MonoBehaviour
{
    NavMeshAgent agent;
    Animator anim;
    public float timer;

    [SerializeField] AudioSource footstepSource;
    [SerializeField] AudioClip[] footstepSounds;

    public bool crawler;

    [SerializeField] AudioSource jumpScare;
    public bool stinger;
    GameObject player;

    bool canBeSeen;
    void Start()
    {
        anim = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        // Random.Range with int arguments excludes the upper bound, so timer is a whole number
        // from 15 to 29.
        timer = Random.Range(15, 30);

        player = GameObject.Find("Camera");

        // Random.Range(0, 2) returns 0 or 1, which gives crawler a one-in-two chance of being set.
        if (Random.Range(0, 2) == 1)
        {
            crawler = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        Logic();
    }


    void Logic()
    {
        // A new destination is picked whenever the agent has no path or its path cannot fully
        // reach its target.
        if (!agent.hasPath || agent.pathStatus == NavMeshPathStatus.PathInvalid || agent.pathStatus == NavMeshPathStatus.PathPartial)
        {
            NavMeshHit hit;
            // Samples the NavMesh around a random point up to 50–149 units from here, within a
            // random radius, limited to area mask 1.
            NavMesh.SamplePosition(Random.insideUnitSphere * Random.Range(50, 150) + transform.position, out hit, Random.Range(50, 150), 1);
            agent.SetDestination(hit.position);
        }
    }

    public void Footstep()
    {
        // footstepSounds must not be empty, or the index is out of range.
        footstepSource.clip = footstepSounds[Random.Range(0, footstepSounds.Length)];
        footstepSource.Play();
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.transform.name == "Main Character"){
            jumpScare.Play();
            playerHudScript.instance.BadGlitchNow();
            playerHudScript.instance.RemoveHealth(1, "normal");
            playerHudScript.instance.HorrorCue();
            Destroy(gameObject);
        }
    }

}
