/*
 * An enemy chases the player over the NavMesh every frame while in the chase state. It drives its
 * walk animation from agent speed and plays a random scream every 8 to 15 seconds. While its
 * trigger touches the player it removes one health per second of contact. The distance to the
 * player is measured in Update and read by the HappyBehavior coroutine, which teleports the enemy
 * near a far-away player.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class workHappyScript : MonoBehaviour
{
    private NavMeshAgent agent;
    private GameObject player;
    private Animator anim;
    /// <summary>
    /// Refreshed at the end of each Update, after steering.
    /// </summary>
    private float distance;

    [SerializeField] private AudioClip scaryMusic;
    [SerializeField] private AudioSource footStepSource, screamSource;
    [SerializeField] private AudioClip[] screamClips;
    [SerializeField] private AudioClip[] footstepClips;
    /// <summary>
    /// Starts at 1 and resets to 1, so contact damage lands once per second.
    /// </summary>
    private float damageTimer;

    public States states;
    public enum States { idle, chase }
    private void Start()
    {
        damageTimer = 1f;
        // The player must exist under exactly this name at Start, or Update fails on
        // player.transform.
        player = GameObject.Find("Main Character");
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        SwitchState(States.chase);

        AudioSource newSource = gameObject.AddComponent<AudioSource>();
        newSource.volume = 0.2f;
        newSource.spatialBlend = 0;
        newSource.clip = scaryMusic;

        StartCoroutine(Screaming());
    }
    private void Update()
    {
        AnimHandler();

        if (states == States.chase)
        {
            // The destination is re-set every frame so the path follows the player's current
            // position.
            agent.SetDestination(player.transform.position);
        }



        distance = Vector3.Distance(transform.position, player.transform.position);
    }

    public void Footstep()
    {
        // The integer Random.Range excludes its max, so the index runs from 0 to Length-1.
        footStepSource.clip = footstepClips[Random.Range(0, footstepClips.Length)];
        footStepSource.Play();
    }

    private void AnimHandler()
    {
        // A squared speed above 0.8 means a speed above about 0.89 units per second.
        if (agent.velocity.sqrMagnitude > 0.8f)
        {
            anim.SetBool("Walk", true);
        }
        else
        {
            anim.SetBool("Walk", false);
        }
    }

    public void SwitchState(States s)
    {
        states = s;
    }


    private IEnumerator HappyBehavior()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);

            if (distance > 25)
            {
                // The integer range waits 7 to 13 whole seconds.
                yield return new WaitForSeconds(Random.Range(7, 14));
                playerHudScript.instance.GlitchNow();


                NavMeshHit hit;
                // Snaps a random point within 15 units of the player to the nearest NavMesh spot
                // within 15, using area mask 1. The enemy warps only if a spot is found.
                if (NavMesh.SamplePosition(player.transform.position + Random.insideUnitSphere * 15, out hit, 15f, 1))
                    agent.Warp(hit.position);
            }
            else
            {
                yield return null;
            }

        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Main Character")
        {
            playerHudScript.instance.BadGlitchNow();
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if(other.transform.name == "Main Character")
        {
            // At 60 fps each frame subtracts about 0.0167, so around 60 frames of contact deal one
            // damage.
            damageTimer -= Time.deltaTime;
            if(damageTimer <= 0)
            {
                playerHudScript.instance.RemoveHealth(1, "normal");
                damageTimer = 1f;
            }
        }
    }

    private IEnumerator VolFade()
    {
        // Set before SaveData so the saved progress records it.
        progressManager.instance.lastScene = "City";
        GameManagement.UtilityScript.FadeScene();
        GameManagement.UtilityScript.PausePlayer();
        GameManagement.UtilityScript.StartLoading();
        Instantiate(Resources.Load<GameObject>("UI/Loading Screen"));
        progressManager.instance.SaveData();
        collectibleManager.instance.SaveData();
        // Each resume subtracts that frame's deltaTime, so the volume falls by roughly 1 per
        // second.
        while (AudioListener.volume > 0)
        {
            yield return new WaitForSeconds(0.01f);
            AudioListener.volume -= Time.deltaTime;
        }
        yield return new WaitForSeconds(5);
        SceneManager.LoadSceneAsync("BurgerFarm");
    }

    private IEnumerator DelayHint()
    {
        yield return new WaitForSeconds(2);
        GameManagement.UtilityScript.ContextPopup("Get To Work!", "You're late, and happy doesn't like it when you're late, she's coming for you");
    }

    private IEnumerator Screaming()
    {
        while(true)
        {
            // The wait is 8 to 15 whole seconds.
            yield return new WaitForSeconds(Random.Range(8, 16));
            screamSource.clip = screamClips[Random.Range(0, screamClips.Length)];
            screamSource.Play();
        }
    }
}
