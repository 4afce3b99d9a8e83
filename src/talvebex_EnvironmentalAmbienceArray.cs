/*
 * Plays one clip picked at random from Sounds on this object's AudioSource when the scene starts.
 * Sounds must not be empty.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class talvebex_EnvironmentalAmbienceArray : MonoBehaviour
{
    [SerializeField] AudioClip[] Sounds;
    AudioSource source;

    void Start()
    {
        source = GetComponent<AudioSource>();
        source.clip = Sounds[Random.Range(0, Sounds.Length)];
        source.Play();
    }
}
