/*
 * Drives a thrown burger: the wind sound rises with speed, and the first collision sets off an
 * explosion. Everything within 2.1 m is hit: RayfireRigid objects off layer 29 take damage and may
 * be demolished, rigidbodies are pushed, the player loses health, and Customer-tagged objects
 * self-destruct. The burger then destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using RayFire;

public class throwableBurgerScript : MonoBehaviour
{
    [SerializeField] private ParticleSystem explosion;
    [SerializeField] private AudioSource explosionSFX;
    private Rigidbody rb;
    [SerializeField] private AudioSource windSource;

    private void Start()
    {
        rb = GetComponent<Rigidbody>();
    }
    void Update()
    {
        // Volume and pitch scale with squared speed: 20 m/s gives 400 / 1000 = 0.4. AudioSource
        // clamps volume to 1, so above about 31.6 m/s only the pitch keeps rising.
        windSource.volume = rb.velocity.sqrMagnitude / 1000f;
        windSource.pitch = rb.velocity.sqrMagnitude / 1000f;
    }

    private void OnCollisionEnter(Collision collision)
    {
        // The effect is detached before the burger is destroyed, so it can keep playing.
        explosion.Play(); explosion.transform.parent = null; explosionSFX.Play();
        foreach (var item in Physics.OverlapSphere(transform.position, 2.1f))//explosion radius
        {
            RayfireRigid r = item.GetComponent<RayfireRigid>();
            Rigidbody r_2 = item.GetComponent<Rigidbody>();
            if (r != null)
            {
                if (r.transform.gameObject.layer != 29)
                {
                    // Demolish is called only when the damage reaches maxDamage and rootParent is
                    // set.
                    r.ApplyDamage(50001f, transform.position);
                    if (r.damage.currentDamage >= r.damage.maxDamage)
                    {
                        if (r.rootParent)
                            r.Demolish();
                    }
                }
            }
            if (r_2 != null)
            {
                // The force radius of 7 m is wider than the 2.1 m search, so every body found gets
                // a share of the force that shrinks with distance.
                r_2.AddExplosionForce(1500f, transform.position, 7f);
            }
            if (item.transform.name == "Main Character")
            {
                playerHudScript.instance.RemoveHealth(1, "normal");
                if(SceneManager.GetActiveScene().name == "OoB_2")
                {
                    // In the OoB_2 scene, hurting the player also makes demonicPeteyAI laugh.
                    demonicPeteyAI.instance.InitBehavior(demonicPeteyAI.Behavior.laugh);
                }
            }
            if(item.transform.tag == "Customer")
            {
                item.transform.GetComponent<oldWarehouseAI>().SelfDestruct();
            }
        }
        Destroy(this.gameObject);
    }
}
