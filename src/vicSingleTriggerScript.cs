/*
 * Plays a one-time hint when the object named Main Character enters this trigger, unless
 * oob3Manager reports pipesFinished. It starts card subtitleCardIndex and then removes the
 * trigger.
 */
using UnityEngine;

public class vicSingleTriggerScript : MonoBehaviour
{
    AudioSource vicAudioSource;
    [SerializeField] AudioClip vicHintClip;

    [SerializeField] public int subtitleCardIndex;

    void Start()
    {
        vicAudioSource = GetComponentInChildren<AudioSource>();

        vicAudioSource.clip = vicHintClip;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Main Character")
        {
            if (oob3Manager.instance.pipesFinished)
            {
                return;
            }
            
            // Detaching the child AudioSource keeps it alive and playing after this object is
            // destroyed.
            vicAudioSource.transform.parent = null;
            vicAudioSource.Play();
            GameManagement.UtilityScript.StartSubtitle(subtitleCardIndex);
            Destroy(gameObject);
        }
    }

}
