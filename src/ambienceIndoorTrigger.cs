using UnityEngine;

public class ambienceIndoorTrigger : MonoBehaviour
{
    outdoorAmbienceScript ambience;
    // Start is called before the first frame update
    void Start()
    {
        ambience = GetComponentInParent<outdoorAmbienceScript>();
    }

    private void OnTriggerEnter(Collider other)
    {
        // Matches the player only by object name, so renaming "Main Character" breaks ambience
        // switching.
        if(other.transform.name == "Main Character")
        {
            ambience.Indoors();
        }
    }
}
