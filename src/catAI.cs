/*
 * Moves a NavMesh cat between random kittyWaypoints and drives its Animator. Roam picks
 * destinations in an endless loop. Update fires Sit once after about a second of near-standstill,
 * and any motion sets Walk and re-arms sitting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class catAI : MonoBehaviour
{
    private NavMeshAgent agent;
    private Animator anim;

    [SerializeField] private GameObject[] kittyWaypoints;

    private float notMoveTimer;

    private bool isSit;

    // Start is called before the first frame update
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        notMoveTimer = 1.0f;
        StartCoroutine(Roam());
    }

    // Update is called once per frame
    void Update()
    {
        // A squared speed of 0.5 is about 0.71 units per second. Between 0 and 0.5 both blocks
        // run, and the later one leaves Walk true and isSit false.
        if(agent.velocity.sqrMagnitude <= 0.5f)
        {
            anim.SetBool("Walk", false);

            if (!isSit)
            {
                notMoveTimer -= Time.deltaTime;

                if (notMoveTimer <= 0)
                {
                    anim.SetTrigger("Sit");
                    notMoveTimer = 1.0f;
                    isSit = true;
                }
            }
        }

        if(agent.velocity.sqrMagnitude > 0)
        {
            anim.SetBool("Walk", true);
            isSit = false;
        }
    }

    IEnumerator Roam()
    {
        while (true)
        {
            // Integer Random.Range gives a wait of 5 or 6 seconds. A new waypoint is picked only
            // when the agent has no current path.
            var rand = Random.Range(5, 7);
            yield return new WaitForSeconds(rand);
            if (!agent.hasPath)
            {
                int randnum = Random.Range(0, 1);
                if (randnum == 0)
                {
                    agent.SetDestination(kittyWaypoints[Random.Range(0, kittyWaypoints.Length)].transform.position);
                }
                else
                    yield return null;
            }
        }
    }

}
