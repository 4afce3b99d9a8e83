/*
 * Drives a customer's Animator from its NavMeshAgent. Update keeps Walk true while the agent
 * moves, Served latches the Served flag, and Explode destroys the customer three seconds later
 * behind a large explosion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class retroCustomerAnimationScript : MonoBehaviour
{
    Animator anim;
    private NavMeshAgent agent;

    public void Served()
    {
        anim.SetBool("Served", true);
    }

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        // Squared speed avoids a square root. The 0.1 threshold means roughly 0.32 units per
        // second, so a velocity of (0.3, 0, 0) gives 0.09 and stays idle.
        if (agent.velocity.sqrMagnitude > 0.1f)
        {
            anim.SetBool("Walk",true);
        }
        else
        {
            anim.SetBool("Walk", false);
        }
    }

    public void Explode()
    {
        StartCoroutine(ServedExplosion());
    }

    IEnumerator ServedExplosion()
    {
        yield return new WaitForSeconds(3f);
        Instantiate(Resources.Load<GameObject>("Large Explosion"), transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
