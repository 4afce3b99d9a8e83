/*
 * Breaks the egg on hard enough impacts: each collision drains health, and the first drop to zero
 * or below plays a sound, spawns yolk and destroys the egg.
 */
using UnityEngine;

public class eggScript : MonoBehaviour
{
    public float eggHealth;
    [SerializeField] private AudioClip eggBreak;
    [SerializeField] private GameObject yolk;
    bool once;

    void OnCollisionEnter (Collision c)
    {
        // A hit at 7 units per second removes 49 / 3.5 = 14 health.
        eggHealth -= c.relativeVelocity.sqrMagnitude / 3.5f;

        if (eggHealth <= 0 && once == false) {
            once = true;
            AudioSource.PlayClipAtPoint(eggBreak, transform.position, 0.5f);
            Instantiate(yolk, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
