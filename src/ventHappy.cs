/*
 * Sends this agent to its first waypoint at start; ventHappyNavPointScript triggers then chain it
 * onward. Meanwhile it plays a random moo clip forever.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class ventHappy : MonoBehaviour
{
    NavMeshAgent agent;
    GameObject player;

    [SerializeField]
    AudioClip[] moos;

    [SerializeField]
    AudioSource mooSource;

    [SerializeField]
    GameObject firstWaypoint;

    void Start()
    {
        player = GameObject.Find("Main Character");
        agent = GetComponent<NavMeshAgent>();

        agent.SetDestination(firstWaypoint.transform.position);

        StartCoroutine(moo());
    }

    void Update()
    {

    }

    IEnumerator moo()
    {
        while (true)
        {
            // Integer Range excludes its maximum, so each wait is a whole number of seconds from
            // 12 to 19.
            yield return new WaitForSeconds(UnityEngine.Random.Range(12, 20));
            mooSource.clip = moos[UnityEngine.Random.Range(0, moos.Length)];
            mooSource.Play();
        }
    }
}
