/*
 * An enemy that chases the player with a NavMeshAgent only while its renderer is not visible to
 * any camera, and halts while it is seen. Outside OoB_3 and Sewers, Start warps it to a random
 * NavMesh point near the player. When it touches the player it explodes with a random scream and
 * gives the player invincibility and sickness effects. In OoB_3 that explosion also draws Charlie
 * to its position. A fast-moving rigidbody hitting it destroys it instead.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class burntGhostAI : MonoBehaviour
{
    Animator anim;
    NavMeshAgent agent;
    GameObject player;
    [SerializeField] AudioSource explosionScreamSource;
    [SerializeField] AudioClip[] explosionScreams;
    [SerializeField] AudioSource footStepSource;
    [SerializeField] AudioClip[] footStepSounds;
    [SerializeField] GameObject explosion;
    bool hashap;
    float distance;
    public bool parkingLot;
    public bool canBeSeen;

    void Start()
    {
        anim = transform.GetComponent<Animator>();
        agent = transform.GetComponent<NavMeshAgent>();
        player = GameObject.Find("Main Character");

        if(SceneManager.GetActiveScene().name != "OoB_3")
        {
            if(SceneManager.GetActiveScene().name != "Sewers")
            {
                NavMeshHit hit;
                // Samples within 15 units of a random point up to 15 units from the player, on
                // area mask 1; if no point is found, the agent stays where it was placed.
                if (NavMesh.SamplePosition(player.transform.position + (Random.insideUnitSphere * 15), out hit, 15, 1))
                    agent.Warp(hit.position);
            }
        }
    }

    void Update()
    {
        if(!canBeSeen)
        {
            agent.SetDestination(player.transform.position);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.transform.name == "Main Character")
        {
            if (!hashap)
            {
                hashap = true;
                explosion.SetActive(true);
                explosionScreamSource.clip = explosionScreams[Random.Range(0, explosionScreams.Length)];
                explosionScreamSource.Play();
                // The explosion and scream source are detached so they keep playing after this
                // object is destroyed below.
                explosion.transform.parent = null;
                explosionScreamSource.transform.parent = null;
                playerHudScript.instance.invTimer += 15f;
                playerHudScript.instance.invincible = true;
                playerHudScript.instance.Gag();
                postProcessingControlScript.instance.Sick();
                if(SceneManager.GetActiveScene().name == ("OoB_3"))
                {
                    evilCharlieAI.instance.InvestigateNoise(transform.position);
                }
                Destroy(gameObject);
            }
        }
        else
        {
            Rigidbody rb = other.transform.GetComponent<Rigidbody>();
            if(rb != null)
            {
                // sqrMagnitude above 2 means a speed above about 1.41 units per second.
                if(rb.velocity.sqrMagnitude > 2)
                {
                    playerHudScript.instance.GlitchNow();
                    Destroy(gameObject);
                }
            }
        }
    }
    private void OnBecameInvisible()
    {
        agent.isStopped = false;
        canBeSeen = false;
    }
    private void OnBecameVisible()
    {
        agent.isStopped = true;
        canBeSeen = true;
    }
}
