/*
 * Drives an enemy that walks toward the Main Character object and blows up near it. Unless
 * parkingLot is set, Start enables the NavMeshAgent, and a coroutine re-targets the player every
 * 0.1 seconds. Within 3 units, Update sets the Attack animation once. SelfDestruct releases the
 * explosion object, damages RayFire objects, pushes rigidbodies and costs the player health.
 * Outside two named scenes, it also updates demonicPeteyAI's minion bookkeeping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using RayFire;

public class oldWarehouseAI : MonoBehaviour
{
    NavMeshAgent agent;
    GameObject player;
    Animator anim;

    [SerializeField] AudioSource explosionScreamSource;
    [SerializeField] AudioClip[] explosionScreams;

    [SerializeField] AudioSource footStepSource;
    [SerializeField] AudioClip[] footStepSounds;

    [SerializeField] GameObject explosion;

    float distance;
    public bool parkingLot;
    public bool exploding;
    void Start()
    {
        anim = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        player = GameObject.Find("Main Character");

        EnableNavigation();
    }

    void Update()
    {
        distance = Vector3.Distance(transform.position, player.transform.position);
        // exploding latches, so the attack starts only once; in parking-lot mode the agent is not
        // told to stop.
        if(distance <= 3 && exploding == false)
        {
            exploding = true;
            anim.SetBool("Attack", true);
            if(parkingLot == false)
            {
                agent.isStopped = true;
            }
        }
    }

    public void Step()
    {
        // Integer Random.Range excludes its upper bound, so any clip index can be picked.
        footStepSource.clip = footStepSounds[Random.Range(0, footStepSounds.Length)];
        footStepSource.Play();
    }

    public void Activate()
    {
        anim.SetTrigger("Stand");
    }

    public void ExplodeScream()
    {
        explosionScreamSource.pitch = UnityEngine.Random.Range(0.6f, 1.5f);
        explosionScreamSource.clip = explosionScreams[UnityEngine.Random.Range(0, explosionScreams.Length)];
        explosionScreamSource.Play();
    }




    public void EnableNavigation()
    {
        if (!parkingLot)
        {
            agent.enabled = true;
            StartCoroutine(ZombieFunction());
            anim.SetTrigger("Parking");
        }
    }

    /// <summary>
    /// Loops until the object is destroyed, which stops its coroutines.
    /// </summary>
    IEnumerator ZombieFunction()
    {

            
        while (true)
        {

            yield return new WaitForSeconds(.1f);

            agent.SetDestination(player.transform.position);
        }
    }

    public void SelfDestruct()
    {
        explosion.SetActive(true);
        // Unparented so that the explosion remains after this object is destroyed.
        explosion.transform.parent = null;
        // Destroy takes effect at the end of the frame, so transform.position is still valid for
        // the code below.
        Destroy(gameObject);

        Collider[] colliders = Physics.OverlapSphere(transform.position, 3.8f);

        foreach(Collider col in colliders)
        {
            RayfireRigid rayRigid = col.GetComponent<RayfireRigid>();
            // Objects on layer 29 take no damage but still receive the force below.
            if (rayRigid != null && rayRigid.transform.gameObject.layer != 29)
            {
                rayRigid.ApplyDamage(50001f, transform.position, 0f);
                if (rayRigid.damage.currentDamage >= rayRigid.damage.maxDamage && rayRigid.rootParent)
                {
                    rayRigid.Demolish();
                }
            }

            Rigidbody rb = col.GetComponent<Rigidbody>();
            // The force radius of 5 is wider than the 3.8 search radius, so bodies found in the
            // sphere are within reach of the push.
            if (rb != null)
                rb.AddExplosionForce(1500, transform.position, 5.0f);

            // Health is removed once for each collider named Main Character found in the sphere.
            if (col.transform.name == "Main Character")
            {
                playerHudScript.instance.RemoveHealth(1, "normal");
            }
        }

        if (!parkingLot)
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "BurgerFarm" && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "Sewers")
            {
                // Any exception here, such as a missing demonicPeteyAI instance, is swallowed so
                // that the explosion still completes.
                try
                {
                    if (demonicPeteyAI.instance.totalMinions > 0)
                    {
                        demonicPeteyAI.instance.totalMinions--;
                    }

                    demonicPeteyAI.instance.customers.Remove(gameObject);
                }
                catch
                {
                }
            }
        }
    }
}
