using UnityEngine;

/// <summary>
/// Plays the associated sound when the city is in chaos and Charlie has been defeated.
/// </summary>
public class attentionScript : MonoBehaviour
{
    [SerializeField] AudioSource source;
    public string playerprefId;
    bool hh;

    // Start is called before the first frame update
    void Start()
    {
        // Both conditions are checked only once, at Start; changes later in the scene have no
        // effect.
        if (cityChaosScript.instance.chaos == true)
        {
            if (progressManager.instance.defeatCharlie == 1)
            {
                source.Play();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
