/*
 * Moves a figure only while it is off screen: OnBecameInvisible lets Logic run, and
 * OnBecameVisible halts the agent. Logic alternates a dormant countdown and a roaming phase of 30
 * seconds each.
 */
using UnityEngine;

public class evilFarmerAI : MonoBehaviour
{
    public float lifeTimer;
    public float lifeCountdown;
    public Animator anim;
    public UnityEngine.AI.NavMeshAgent agent;
    public bool isLiving;
    public bool canMove;
    private float distance;
    private GameObject player;
    void Start()
    {
        lifeTimer = 30f;
        lifeCountdown = 30f;
        anim = GetComponent<Animator>();
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        player = GameObject.Find("Main Character");
    }

    void Update()
    {
        if (canMove)
        {
            Logic();
        }
        Animation();
        distance = Vector3.Distance(transform.position, player.transform.position);
        // Coming within 3 units freezes the figure until its renderer next becomes invisible.
        // Logic reads distance before this refresh, so it sees the previous frame's value.
        if (distance < 3f)
        {
            canMove = false;
        }
    }
    private void Animation()
    {
        if (agent.velocity.sqrMagnitude > 0)
        {
            anim.SetBool("Walk", true);
        }
        if (agent.velocity.sqrMagnitude <= 0)
        {
            anim.SetBool("Walk", false);
        }
    }
    private void Logic()
    {
        if (!isLiving)
        {
            agent.isStopped = true;
            // The dormant countdown only runs while the player is more than 5 units away.
            if (distance > 5f)
            {
                lifeCountdown -= Time.deltaTime;
            }
            if (lifeCountdown <= 0f)
            {
                isLiving = true;
                lifeCountdown = 30f;
            }
        }
        if (isLiving)
        {
            agent.isStopped = false;
            lifeTimer -= Time.deltaTime;
            if (lifeTimer <= 0f)
            {
                isLiving = false;
                lifeTimer = 30f;
            }

            if (!agent.hasPath || agent.pathStatus == UnityEngine.AI.NavMeshPathStatus.PathPartial || agent.pathStatus == UnityEngine.AI.NavMeshPathStatus.PathInvalid)
            {
                // Each axis, height included, is an integer from -75 to 74, since the int overload
                // excludes the upper bound.
                agent.SetDestination(new Vector3(Random.Range(-75, 75), Random.Range(-75, 75), Random.Range(-75, 75)));
            }
        }
    }
    private void OnBecameInvisible()
    {
        canMove = true;
        agent.isStopped = false;
    }
    /// <summary>
    /// Being seen ends any roaming phase and resets its 30-second timer, but the dormant countdown
    /// keeps its progress.
    /// </summary>
    private void OnBecameVisible()
    {
        agent.ResetPath();
        canMove = false;
        agent.isStopped = true;
        if (isLiving)
        {
            isLiving = false;
            lifeTimer = 30f;
        }
    }
}
