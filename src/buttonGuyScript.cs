/*
 * An NPC that walks to the object named Shutoff Source (1), plays a button-press animation there,
 * and runs off when RunAway is called. PressButton toggles appliances through
 * applianceControlScript, and FootStep plays a random step sound. After RunAway, it is destroyed
 * once it has spent over 3 s nearly still. Touching the player costs one health and pushes the
 * player away.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class buttonGuyScript : MonoBehaviour
{
    [SerializeField] AudioSource footsteps;
    [SerializeField] AudioClip[] footstepClips;
    NavMeshAgent agent;
    Animator anim;
    GameObject shutoffSource;
    GameObject chosenShutoffSource;
    public float distanceToShutoff;
    bool hasPressedButton;
    bool ranAway;
    float disappearTimer;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        chosenShutoffSource = GameObject.Find("Shutoff Source (1)");
        agent.SetDestination(chosenShutoffSource.transform.position);
    }

    // Update is called once per frame
    void Update()
    {
        distanceToShutoff = Vector3.Distance(transform.position, chosenShutoffSource.transform.position);

        // Within 1 unit and fully stopped, the press plays once and the NPC takes the shutoff's
        // rotation; within 1 unit but still moving, the run animation stays on.
        if(distanceToShutoff <= 1)
        { 
            if(agent.velocity.sqrMagnitude <= 0)
            {
                if (!hasPressedButton)
                {
                    anim.SetTrigger("Button");
                    hasPressedButton = true;
                    transform.rotation = chosenShutoffSource.transform.rotation;
                }
            } else
            {
                anim.SetBool("Run", true);
            }
        } else
        {
            if(agent.velocity.sqrMagnitude > 0)
            {
                anim.SetBool("Run", true);
            } else
            {
                anim.SetBool("Run", false);
            }
        }
        if(ranAway)
        {
            // disappearTimer grows only while speed is under 1 and is never reset, so separate
            // short stops add up toward the 3 s.
            if(agent.velocity.sqrMagnitude < 1)
            {
                disappearTimer += Time.deltaTime;
                if(disappearTimer > 3)
                {
                    Destroy(gameObject);
                }
            }
        }
    }

    public void RunAway()
    {
        agent.SetDestination(GameObject.Find("Run Away Position").transform.position);
        ranAway = true;
    }

    public void FootStep()
    {
        footsteps.clip = footstepClips[Random.Range(0, footstepClips.Length)];
        footsteps.Play();
    }
    public void PressButton()
    {
        applianceControlScript.instance.Toggle();
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.transform.name == "Main Character")
        {
            playerHudScript.instance.RemoveHealth(1, "normal");
            // The push scales with distance: a player 0.5 units away gets a force of 1275 along
            // the line away from this NPC.
            other.transform.GetComponent<Rigidbody>().AddForce((other.transform.position - transform.position) * 2550);
        }
    }

}
