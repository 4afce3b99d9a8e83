using UnityEngine;

public class weirdCustomerVoices : MonoBehaviour
{
    [SerializeField]
    AudioClip[] voices;

    AudioSource source;

    // Start is called before the first frame update
    void Start()
    {
        source = GetComponent<AudioSource>();
        // Plays one random voice on spawn. voices must be non-empty.
        source.clip = voices[UnityEngine.Random.Range(0, voices.Length)];
        source.Play();
    }
}
