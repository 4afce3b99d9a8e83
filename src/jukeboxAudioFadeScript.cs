/*
 * Fades a jukebox AudioSource down while the player is outside this trigger and back up while
 * inside. The trigger callbacks only flip turnDown, and Update moves the volume toward minVol or
 * maxVol by 0.001 every frame, so the fade speed depends on frame rate.
 */
using UnityEngine;

public class jukeboxAudioFadeScript : MonoBehaviour
{
    [SerializeField] AudioSource jukeboxSource;
    public float maxVol;
    public float minVol;

    bool turnDown;
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Main Character")
        {
            turnDown = false;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.transform.name == "Main Character")
        {
            turnDown = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (turnDown)
        {
            // The check comes before the step, so the volume can end up to one step past the
            // limit, for example 0.2005 falls to 0.1995 with minVol at 0.2.
            if (jukeboxSource.volume >= minVol )
            {
                jukeboxSource.volume -= 0.001f;
            }
        }

        else
        {
            if (jukeboxSource.volume <= maxVol)
            {
                jukeboxSource.volume += 0.001f;
            }
        }
    }
}
