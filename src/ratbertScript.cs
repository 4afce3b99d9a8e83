using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The live rat of the restaurant's rat event. It scurries between random spots around where it
/// appeared until a hard enough hit kills it; the dead rat can then be thrown in the trash.
/// </summary>
public class ratbertScript : MonoBehaviour
{
    public bool dead;

    [SerializeField] float wanderRadius = 6f;

    NavMeshAgent agent;
    Rigidbody rb;
    AudioSource source;
    Vector3 home;

    void Awake()
    {
        agent = GetComponent<NavMeshAgent>();
        rb = GetComponent<Rigidbody>();
        source = GetComponent<AudioSource>();
    }

    void Start()
    {
        home = transform.position;
    }

    void Update()
    {
        if (dead || agent == null || !agent.enabled)
        {
            return;
        }
        // A new spot is picked whenever the rat has arrived or has nowhere to go.
        if (!agent.hasPath || agent.remainingDistance <= agent.stoppingDistance)
        {
            Vector3 spot = home + Random.insideUnitSphere * wanderRadius;
            if (NavMesh.SamplePosition(spot, out NavMeshHit hit, wanderRadius, NavMesh.AllAreas))
            {
                agent.SetDestination(hit.position);
            }
        }
    }

    /// <summary>
    /// A hit above about 2.24 units/s of relative speed (squared 5, the same as knocks down a
    /// ragdoll) kills the rat.
    /// </summary>
    void OnCollisionEnter(Collision c)
    {
        if (!dead && c.relativeVelocity.sqrMagnitude > 5f)
        {
            Die();
        }
    }

    void Die()
    {
        dead = true;
        if (agent != null)
        {
            agent.enabled = false;
        }
        // The body falls and can be carried once the agent no longer holds it.
        if (rb != null)
        {
            rb.isKinematic = false;
            rb.useGravity = true;
        }
        if (source != null)
        {
            source.Play();
        }
    }
}
