/*
 * Makes a falling spotlight whistle with its speed and shatter on a hard hit, releasing its parts,
 * sound and sparks before destroying itself.
 */
using UnityEngine;

public class spotlightBreakScript : MonoBehaviour
{
    [SerializeField] Rigidbody[] rbs;
    [SerializeField] AudioSource impactSound;
    [SerializeField] AudioSource windSound;
    [SerializeField] ParticleSystem sparks;
    Rigidbody rb;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }
    void Update()
    {
        // This is the squared speed over 100, then clamped. At 5 units per second it gives 0.25,
        // and from 10 upward it stays at 1.
        float newPitch = rb.velocity.sqrMagnitude / 100;
        newPitch = Mathf.Clamp(newPitch, 0.1f, 1f);
        windSound.pitch = newPitch;
        windSound.volume = newPitch;
    }
    private void OnCollisionEnter(Collision c)
    {
        if (c.relativeVelocity.sqrMagnitude > 1)
        {
            // Unparenting lets the parts, impact sound and sparks outlive the Destroy below.
            foreach(Rigidbody rb in rbs)
            {
                rb.isKinematic = false;
                rb.useGravity = true;
                rb.AddForce(Vector3.up * Random.Range(50, 100));
                rb.transform.parent = null;
            }
            impactSound.pitch = Random.Range(0.5f, 0.75f);
            impactSound.transform.parent = null;
            impactSound.Play();
            sparks.transform.parent = null;
            sparks.Play();
            playerHudScript.instance.HorrorCue();
            Destroy(gameObject);
        }
    }
}
