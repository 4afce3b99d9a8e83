/*
 * Drives a rolling egg that chases the player and explodes. Update nudges the egg when it is at
 * rest, rolls it toward the player while the trigger has set canRoll, detonates it within 1.3
 * units of the player, and scales a rolling sound by speed. Explode damages and pushes everything
 * within 5 units, then alerts Evil Charlie.
 */
using UnityEngine;

public class charlieEggScript : MonoBehaviour
{
    [SerializeField]
    private GameObject explosion;
    [SerializeField]
    private AudioSource explosionSound;

    private Rigidbody rb;
    private GameObject player;
    public bool canRoll;
    private float distance;

    [SerializeField]
    private AudioSource movingSound;
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        player = GameObject.Find("Main Character");
    }

    void Update()
    {
        // A resting egg gets a random push of 15 to 24 units of force, since the integer overload
        // excludes 25, so it starts moving again.
        if (rb.velocity.sqrMagnitude <= 0)
        {
            rb.AddForce(Random.onUnitSphere * Random.Range(15, 25));
        }
        distance = Vector3.Distance(player.transform.position, transform.position);
        if (distance <= 1.3f)
        {
            Explode();
        }
        if (canRoll == true)
        {
            Vector3 moveDirection = (player.transform.position - transform.position).normalized;
            rb.AddForce(moveDirection * 2.5f);
        }
        // Above a sqrMagnitude of 800 (about 28.3 units per second), the egg is removed without
        // exploding.
        if (rb.velocity.sqrMagnitude > 800)
        {
            Destroy(gameObject);
        }
        if (rb.velocity.sqrMagnitude > 0)
        {
            if (movingSound.isPlaying == false)
            {
                movingSound.Play();
            }
            // Volume follows squared speed: at 4 units per second it is 16/80 = 0.2, and it
            // reaches 1 at about 8.9 units per second.
            movingSound.volume = (rb.velocity.sqrMagnitude) / 80;
        }
        else
        {
            if (movingSound.isPlaying == true)
            {
                movingSound.Stop();
            }
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Main Character")
        {
            canRoll = true;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.transform.name == "Main Character")
        {
            canRoll = false;
        }
    }
    public void Explode()
    {
        foreach (Collider collider in Physics.OverlapSphere(transform.position, 5f))
        {
            if (collider.GetComponentInParent<burgerBombScript>() != null)
            {
                Destroy(collider.GetComponentInParent<burgerBombScript>().transform.gameObject);
            }
            RayFire.RayfireRigid rigid = collider.GetComponent<RayFire.RayfireRigid>();
            // Objects on layer 29 are skipped. The rest take 50001 damage, and demolition happens
            // only once that damage reaches the maximum and the rigid has a root parent.
            if (rigid != null && rigid.transform.gameObject.layer != 29)
            {
                rigid.ApplyDamage(50001, transform.position, 0);
                if (rigid.damage.currentDamage >= rigid.damage.maxDamage)
                {
                    if (rigid.rootParent != null)
                    {
                        rigid.Demolish();
                    }
                }
            }
            Rigidbody rb = collider.GetComponent<Rigidbody>();
            if (rb != null) rb.AddExplosionForce(1500f, transform.position, 5);
            if (collider.transform.name == "Main Character")
            {
                playerHudScript.instance.RemoveHealth(1, "normal");
            }
            IExplodable hitObject = collider.transform.GetComponent<IExplodable>();
            if (hitObject != null)
                hitObject.OnExplosion();
        }
        // The particle effect and the sound are detached first, so they can keep playing after
        // this object is destroyed.
        explosion.transform.parent = null;
        explosion.GetComponent<ParticleSystem>().Play();
        explosionSound.transform.parent = null;
        explosionSound.Play();
        // If there is no Charlie instance, the catch logs a warning and carries on, so the egg is
        // still destroyed.
        try
        {
            if (evilCharlieAI.instance.behavior != evilCharlieAI.Behaviors.dead)
            {
                evilCharlieAI.instance.InvestigateNoise(transform.position);
            }
        }
        catch
        {
            Debug.LogWarning("Could not find charlie, ignoring...");
        }
        Destroy(gameObject);
    }
    private void OnCollisionEnter(Collision c)
    {
        if (c.transform.CompareTag("Equippable"))
        {
            // Only an Equippable object hitting at a relative speed above 1 sets the egg off.
            if (c.relativeVelocity.sqrMagnitude > 1)
            {
                Explode();
            }
        }
    }
}
