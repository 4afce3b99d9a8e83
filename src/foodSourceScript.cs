using UnityEngine;

/// <summary>
/// Source of food for the crosshair, with a quiet, fully 3D sound.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class foodSourceScript : MonoBehaviour, ICrosshair
{


    [SerializeField]
    public GameObject food;
    

    private AudioSource source;

    // Start is called before the first frame update
    void Start()
    {
        source = GetComponent<AudioSource>();
        source.volume = 0.25f;
        // 1 means fully 3D, so volume fades with distance from the listener.
        source.spatialBlend = 1;
        
    }
}
