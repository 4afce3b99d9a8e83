/*
 * Plays a one-off audio clip when the player enters this trigger and can remember across sessions
 * that it has played. Start puts the clip on a child AudioSource and destroys the object if
 * FileBasedPrefs already holds 1 under occuranceID.
 */
using UnityEngine;

public class talvebexTriggerScript : MonoBehaviour
{
    [Header("Options")]
    public bool onlyHappensOnce;
    bool hashap;
    public bool onlyHappensOnceEver;
    public string occuranceID;

    [Header("Audio")]
    [SerializeField] AudioClip clip;
    AudioSource source;


    void Start()
    {
        source = GetComponentInChildren<AudioSource>();
        source.clip = clip;

        // An occuranceID written as 1 by an earlier entry with onlyHappensOnceEver set removes the
        // trigger for good.
        if(FileBasedPrefs.GetInt(occuranceID) == 1)
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Main Character")
        {
            // Sound plays only when onlyHappensOnce is set; hashap then keeps it to one play for
            // this object's lifetime.
            if (onlyHappensOnce && !hashap)
            {
                hashap = true;
                source.Play();
                // Writes the flag that Start checks, so later scene loads destroy this trigger.
                if (onlyHappensOnceEver) FileBasedPrefs.SetInt(occuranceID, 1);
            }

        }
    }
}
