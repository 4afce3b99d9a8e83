using UnityEngine;

/// <summary>
/// Wandering character: waits, picks a random nearby spot, and walks to it, with animation-driven
/// footsteps.
/// </summary>
public class landlordScript : MonoBehaviour {
    private UnityEngine.AI.NavMeshAgent agent;
    private float wait;
    [SerializeField]
    private GameObject[] waypoints;
    [SerializeField]
    private AudioClip[] footsteps;
    [SerializeField]
    private AudioSource footstepSource;
    private Animator anim;
    [SerializeField]
    private AudioSource mumbling;
    [SerializeField]
    private AudioClip[] mumbles;
    // Start is called before the first frame update
    void Start() {
        anim = GetComponent<Animator>();
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        // The integer overload gives a whole-number wait from 5 to 9 seconds. Later waits are
        // fixed at 10.
        wait = Random.Range(5, 10);
        Vector3 randomSpot = transform.position + Random.insideUnitSphere * 15f; // grab a vector position,
        UnityEngine.AI.NavMeshHit hit;
        // The sampled hit is never used. The agent is sent to the raw random spot, which may be
        // off the navmesh.
        UnityEngine.AI.NavMesh.SamplePosition(randomSpot, out hit, 15f, 1);
        agent.SetDestination(randomSpot); // and move to it
    }

    // Update is called once per frame
    void Update() {
        // sqrMagnitude is never negative, so this only matches an exact zero velocity.
        if(agent.velocity.sqrMagnitude <= 0) { // if he's stoped moving
            anim.SetBool("Walk", false);
            wait -= Time.deltaTime; // wait for a bit
            if(wait <= 0) { // then go and move to another position.
                Vector3 randomSpot = transform.position + Random.insideUnitSphere * 15f;
                UnityEngine.AI.NavMeshHit hit;
                UnityEngine.AI.NavMesh.SamplePosition(randomSpot, out hit, 15f, 1);
                agent.SetDestination(randomSpot);
                wait = 10;
            }
        } else {
            anim.SetBool("Walk", true);
        }
    }
    /// <summary>
    /// Called from animation events. Needs at least one footstep clip, or the array index fails.
    /// </summary>
    public void Footstep() { // walk sounds on animation
        footstepSource.clip = footsteps[Random.Range(0, footsteps.Length)];
        footstepSource.Play();
    }
}
