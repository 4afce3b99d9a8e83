/*
 * Waypoint trigger that sends the assigned agent on to the next waypoint when an object named Evil
 * Happy Root enters. Start adds a kinematic, gravity-free Rigidbody so that trigger events fire.
 */
using UnityEngine;
using UnityEngine.AI;

public class ventHappyNavPointScript : MonoBehaviour
{
    [SerializeField]
    NavMeshAgent happy;

    [SerializeField]
    GameObject nextWaypoint;

    void Start()
    {
        Rigidbody r = transform.gameObject.AddComponent<Rigidbody>();
        r.isKinematic = true;
        r.useGravity = false;
    }

    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.transform.name == "Evil Happy Root")
        {
            happy.SetDestination(nextWaypoint.transform.position);
        }
    }
}
