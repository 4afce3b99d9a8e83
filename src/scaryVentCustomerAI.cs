/*
 * A vent creature that sets its NavMesh destination to the object named "Camera" every frame and
 * destroys itself on contact. Touching the main character plays the jump scare, glitches the HUD
 * and removes one health. A hitting Rigidbody with squared speed over 2 (speed above about 1.41)
 * only glitches the HUD. Footstep plays a random clip from its array.
 */
using UnityEngine;
using UnityEngine.AI;

public class scaryVentCustomerAI : MonoBehaviour
{
    NavMeshAgent agent;
    Animator anim;
    public float timer;

    [SerializeField] AudioSource footstepSource;
    [SerializeField] AudioClip[] footstepSounds;

    public bool crawler;

    [SerializeField] AudioSource jumpScare;

    public bool stinger;
    GameObject player;

    bool canBeSeen;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        // This is the integer overload, so timer gets a whole number from 15 to 29.
        timer = Random.Range(15, 30);
        player = GameObject.Find("Camera");

        // Range(0, 2) returns 0 or 1, so this is a one-in-two chance.
        if(Random.Range(0, 2) == 1)
        {
            crawler = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        agent.SetDestination(player.transform.position);
    }

    public void Footstep()
    {
        footstepSource.clip = footstepSounds[Random.Range(0, footstepSounds.Length)];
        footstepSource.Play();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Main Character")
        {
            jumpScare.Play();
            playerHudScript.instance.BadGlitchNow();
            playerHudScript.instance.RemoveHealth(1, "normal");
            playerHudScript.instance.HorrorCue();
            Destroy(gameObject);
        }
        // Destroy takes effect at the end of the frame, so this check still runs after the branch
        // above.
        if (other.transform.GetComponent<Rigidbody>() != null)
        {
            if(other.transform.GetComponent<Rigidbody>().velocity.sqrMagnitude > 2)
            {
                playerHudScript.instance.GlitchNow();
                Destroy(gameObject);
            }
        }
    }
}
