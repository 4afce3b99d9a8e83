/*
 * At start, sends the agent to a random object tagged Weird Spot, then after 35 to 74 seconds
 * sends it to the exit point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class weirdCustomerScript : MonoBehaviour
{
    NavMeshAgent agent;

    [SerializeField]
    public List<GameObject> places;

    [SerializeField]
    GameObject exitPoint;

    // Start is called before the first frame update
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        StartCoroutine(Behavior());

        // Tagged spots are added to any places set in the Inspector; at least one entry is needed
        // before the random pick.
        foreach(GameObject g in GameObject.FindGameObjectsWithTag("Weird Spot"))
        {
            places.Add(g);
        }

        agent.SetDestination(places[UnityEngine.Random.Range(0, places.Count)].transform.position);
    }

    IEnumerator Behavior()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(35, 75));
        agent.SetDestination(exitPoint.transform.position);
    }
}
