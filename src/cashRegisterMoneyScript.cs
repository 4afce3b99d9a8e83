/*
 * Plays a random clip and destroys any colliding object whose currencyScript has isUsable set, and
 * ignores every other collision.
 */
using UnityEngine;

public class cashRegisterMoneyScript : MonoBehaviour
{
    private AudioSource source;
    [SerializeField] private AudioClip[] clips;

    void Start()
    {
        source = GetComponent<AudioSource>();
    }

    void Update()
    {
        
    }

    private void OnCollisionEnter(Collision c)
    {
        currencyScript collectable = c.transform.GetComponent<currencyScript>();
        if(collectable != null)
        {
            if(collectable.isUsable)
            {
                // Integer Random.Range excludes its upper bound, so any index from 0 to
                // clips.Length - 1 can be chosen.
                source.clip = clips[Random.Range(0, clips.Length)];
                source.Play();

                Destroy(c.transform.gameObject);
            }
        }
    }
}
