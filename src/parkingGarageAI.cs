/*
 * Plays an object's explosion and scream sounds and performs its self-destruct, which damages
 * RayFire objects, pushes rigidbodies and hurts the player within a fixed radius.
 */
using RayFire;
using UnityEngine;

public class parkingGarageAI : MonoBehaviour
{
    AudioSource source;
    GameObject player;
    [SerializeField]
    AudioSource explosionScreamSource;
    [SerializeField]
    AudioClip[] explosionScreams;

    [SerializeField]
    GameObject explosion;

    float distance;
    public bool isParkingGarage;
    #region STARTUP
    private void Start()
    {

        source = GetComponentInChildren<AudioSource>();
        player = GameObject.Find("Main Character");
    }
    #endregion
    #region
    private void Update()
    {
        distance = Vector3.Distance(transform.position, player.transform.position);
    }
    public void ExplodeSound()
    {
        source.Play();
    }
    public void Scream()
    {
        explosionScreamSource.pitch = UnityEngine.Random.Range(0.6f, 1.5f);
        // The integer Range excludes its upper bound, so any clip in the array can be picked,
        // while the pitch varies from 0.6 to 1.5.
        explosionScreamSource.clip = explosionScreams[Random.Range(0, explosionScreams.Length)];
        explosionScreamSource.Play();
    }
    public void SelfDestruct()
    {
        explosion.SetActive(true);
        // Detaching the explosion keeps it alive after this object is destroyed.
        explosion.transform.parent = null;
        // Destroy takes effect at the end of the frame, so transform.position is still valid for
        // the overlap test below.
        Destroy(gameObject);

        Collider[] hitColliders = Physics.OverlapSphere(transform.position, 3.8f);
        foreach (Collider hit in hitColliders)
        {
            RayfireRigid rigid = hit.GetComponent<RayfireRigid>();
            if (rigid != null)
            {
                // Objects on layer 29 take no damage but can still be pushed and checked below.
                if(rigid.transform.gameObject.layer != 29)
                {
                    rigid.ApplyDamage(50001, transform.position);
                    // Demolish is called only on a root parent whose accumulated damage has
                    // reached its maximum.
                    if (rigid.damage.currentDamage >= rigid.damage.maxDamage && rigid.rootParent)
                        rigid.Demolish();
                }
            }
            Rigidbody rb = hit.GetComponent<Rigidbody>();
            if (rb != null)
            {
                rb.AddExplosionForce(1500f, transform.position, 5);
            }
            if(hit.transform.name == "Main Character")
            {
                playerHudScript.instance.RemoveHealth(1, "normal");
            }
        }
    }
    #endregion
}
