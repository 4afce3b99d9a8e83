using UnityEngine;

/// <summary>
/// The bin of the trash event: each loose bag thrown in is counted towards the event.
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

    private void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<trashbagScript>() != null && other.transform.parent == null)
        {
            source.clip = clips[Random.Range(0, clips.Length)];
            source.Play();
            Destroy(other.gameObject);
            tes.bagsTossed++;
        }
    }
}
