using UnityEngine;

/// <summary>
/// Holds an audio source and clips but does nothing else here.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class trashCollectionScript : MonoBehaviour {

  

    private AudioSource source;

    public AudioClip[] clips;

    [SerializeField]
    private trashEventScript tes;

    // Use this for initialization
    void Start () {
        source = GetComponent<AudioSource>();
    }
}
