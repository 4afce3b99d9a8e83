using UnityEngine;

public class giantHappyFootsteps : MonoBehaviour
{
    [SerializeField]
    private AudioSource source;

    [SerializeField]
    private AudioClip[] clips;

    [SerializeField]
    private ParticleSystem dust;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Picks a random clip and plays dust together with it; Random.Range with ints excludes the
    /// upper bound, so every index is valid, but an empty clip array throws.
    /// </summary>
    public void FootStep()
    {
        source.clip = clips[Random.Range(0, clips.Length)];
        source.Play();
        dust.Play();
    }
}
