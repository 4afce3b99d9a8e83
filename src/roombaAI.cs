/*
 * Keeps a NavMeshAgent wandering. Whenever it has no path, or its path is invalid or partial,
 * FixedUpdate samples a navmesh point near a random spot within 5 units and heads there. Once its
 * agent is disabled and it has no parent, any collision destroys it with a small explosion.
 */
using UnityEngine;
using UnityEngine.AI;

public class roombaAI : MonoBehaviour
{
    Rigidbody rb;
    public bool powerOn;
    public float movementSpeed;
    NavMeshAgent agent;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        agent = GetComponent<NavMeshAgent>();
    }

    private void FixedUpdate()
    {

        if (!agent.hasPath || agent.pathStatus == NavMeshPathStatus.PathInvalid || agent.pathStatus == NavMeshPathStatus.PathPartial)
        {
            NavMeshHit hit;
            NavMesh.SamplePosition(transform.position + Random.insideUnitSphere * 5f, out hit, 15, 1);
            agent.SetDestination(hit.position);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(agent.enabled == false && transform.parent == null)
        {
            Instantiate(Resources.Load<GameObject>("Small Explosion"), transform.position, Quaternion.identity).transform.parent = null;
            Destroy(gameObject);
        }
    }
}
