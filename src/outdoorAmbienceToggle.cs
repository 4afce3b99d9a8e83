/*
 * Fades outdoor ambience in the first time the player enters this trigger, and activates a blocker
 * object.
 */
using UnityEngine;

public class outdoorAmbienceToggle : MonoBehaviour
{
    bool outside;

    [SerializeField]
    AudioSource source;

    [SerializeField]
    GameObject blocker;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void Update()
    {
        if(outside)
        {
            // Adds 0.001 per frame until the volume reaches 0.073, so from silence the fade takes
            // about 73 frames.
            if(source.volume < 0.073f)
            {
                source.volume += 0.001f;
            }
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Main Character" && !outside)
        {
            outside = true;
            blocker.SetActive(true);
        }
    }
}
