using UnityEngine;
using UnityEngine.AI;

public class aiFollowScript : MonoBehaviour
{
    [SerializeField]
    GameObject followTarget;

    NavMeshAgent agent;

    // Start is called before the first frame update
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        // The path is recalculated every frame, and a missing follow target throws.
        agent.SetDestination(followTarget.transform.position);
    }
}
