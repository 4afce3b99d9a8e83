/*
 * Makes a customer agent wander. Every 10 to 19 seconds the coroutine sends it to a random point
 * within 15 units, but only when it has no current path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using GameManagement;

public class museumCustomerScript : MonoBehaviour
{
    NavMeshAgent agent;
    [SerializeField]
    public List<GameObject> navPoints;
    [SerializeField]
    AudioSource hm;
    [SerializeField]
    AudioClip[] hms;
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        // Requires at least one nav point, or indexing throws.
        agent.SetDestination(navPoints[Random.Range(0, navPoints.Count)].transform.position);
        StartCoroutine(MuseumLogic());
        // A random priority from 2 to 87 makes customers yield to each other unevenly.
        agent.avoidancePriority = Random.Range(2, 88);

        Vector3 newpos = transform.position + Random.insideUnitSphere * 15f;
        NavMeshHit hit;
        NavMesh.SamplePosition(newpos, out hit, 15f, 1);
        // This replaces the nav-point destination set above, so the first trip goes to the random
        // offset point.
        agent.SetDestination(newpos);
    }

    IEnumerator MuseumLogic()
    {
        while(true)
        {
            yield return new WaitForSeconds(Random.Range(10, 20));
            if (!agent.hasPath)
            {
                Vector3 newpos = transform.position + Random.insideUnitSphere * 15f;
                NavMeshHit hit;
                NavMesh.SamplePosition(newpos, out hit, 15f, 1);
                agent.SetDestination(newpos);
            }
        }
    }
}
