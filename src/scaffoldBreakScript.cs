/*
 * When this object enters a trigger tagged ElevatorBreak, it spawns a glass-hit particle at its
 * own position and plays that piece's sound. It then disables the piece's collider and renderer,
 * so the piece vanishes and cannot fire the trigger again.
 */
using UnityEngine;

public class scaffoldBreakScript : MonoBehaviour
{
    Rigidbody rb;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.transform.tag == "ElevatorBreak")
        {
            Instantiate(Resources.Load<ParticleSystem>("Particles/Glass Hit Particle"), transform.position, Quaternion.identity);
            other.transform.GetComponent<AudioSource>().Play();
            other.transform.GetComponent<MeshCollider>().enabled = false;
            other.transform.GetComponent<MeshRenderer>().enabled = false;
        }
    }
}
