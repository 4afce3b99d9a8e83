/*
 * Plays sound effects through one shared child AudioSource. The first instance becomes the
 * persistent singleton, and later copies destroy their own GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class audioManager : MonoBehaviour
{
    public static audioManager instance;
    private AudioSource audioSource;

    [SerializeField] public List<AudioClip> clips;

    private void Awake()
    {
        //Initialize Singleton
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(instance.gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

        audioSource = GetComponentInChildren<AudioSource>();
    }

    /// <summary>
    /// Moving and reclipping the single source cuts off whatever it was playing. audioID must index
    /// into clips.
    /// </summary>
    public void PlayAudio(int audioID, Vector3 playbackPosition, float playbackVolume)
    {
        audioSource.transform.position = playbackPosition;
        audioSource.volume = playbackVolume;
        audioSource.clip = clips[audioID];
        audioSource.Play();
    }
}
