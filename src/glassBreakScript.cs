/*
 * Tracks collision damage to a breakable object. OnCollisionEnter passes each hit to ItemBreak,
 * which spawns hit particles, plays an impact sound and subtracts damage from health. When health
 * reaches zero it hides the mesh, disables the colliders, plays a break sound and particles, and
 * sets isBroken. Update then counts wait down and destroys the GameObject. breakOverride reaches
 * the same broken state with no damage check.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class glassBreakScript : MonoBehaviour
{
    private AudioSource source;
    [SerializeField] private AudioClip[] impactSounds;
    [SerializeField] private AudioClip[] breakSounds;

    private float wait;
    private bool isBroken;
    public float health;

    public enum type { glass, wood, plastic };
    public type Type;

    void Start()
    {
        source = GetComponent<AudioSource>();
        // Set Default Health
        health = 100;
        // Force a 3D Sounds
        source.spatialBlend = 1f;
        // Seconds between breaking and Destroy, so the AudioSource lives long enough for the break
        // clip to play; destroying earlier would remove it too.
        wait = 3.5f;
    }

    void Update()
    {
        if (isBroken)
        {
            wait -= Time.deltaTime;
            if (wait <= 0)
            {
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Item Breaking Event
    /// </summary>
    /// <param name="hit"></param>
    public void ItemBreak(Collision hit)
    {
        // Only hits from another Rigidbody heavier than 0.5 count, so static geometry and light
        // bodies do nothing.
        if (hit.rigidbody != null && hit.rigidbody.mass > 0.5f) // Weight-based breakage
        {
            Instantiate(Resources.Load<ParticleSystem>("Particles/Glass Hit Particle"), hit.contacts[0].point, Quaternion.identity);
            if (hit.relativeVelocity.sqrMagnitude > 0.5f)
            {
                // Set Impact Volume and Pitch
                source.volume = (hit.relativeVelocity.sqrMagnitude / 5);
                source.pitch = Random.Range(0.9f, 1.1f);
                // Play Impact Sound
                source.PlayOneShot(impactSounds[Random.Range(0, impactSounds.Length)]);

            }
            // Damage is squared speed times mass: a 2 kg body at speed 5 deals 25 × 2 = 50, so two
            // such hits break an object at full health.
            health -= hit.relativeVelocity.sqrMagnitude * hit.rigidbody.mass;
            if (health <= 0)
            {
                //Play Breakage Sound
                source.PlayOneShot(breakSounds[Random.Range(0, breakSounds.Length)]);

                // Break Effect Shit :shrug:
                GetComponent<MeshCollider>().enabled = false;
                GetComponent<MeshRenderer>().enabled = false;
                if (GetComponent<BoxCollider>() != null) { GetComponent<BoxCollider>().enabled = false; }
                isBroken = true;
                Instantiate(Resources.Load<ParticleSystem>("Particles/Glass Break"), transform.position, Quaternion.identity);
            }
        }
    }

    public void breakOverride()
    {
        //Play Breakage Sound
        source.PlayOneShot(breakSounds[Random.Range(0, breakSounds.Length)]);

        // Break Effect Shit :shrug:
        GetComponent<MeshCollider>().enabled = false;
        GetComponent<MeshRenderer>().enabled = false;
        isBroken = true;
        Instantiate(Resources.Load<ParticleSystem>("Particles/Glass Break"), transform.position, Quaternion.identity);
    }

    private void OnCollisionEnter(Collision hit)
    {
        ItemBreak(hit);
    }

}
