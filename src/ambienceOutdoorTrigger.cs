using UnityEngine;

public class ambienceOutdoorTrigger : MonoBehaviour
{
    outdoorAmbienceScript ambience;
    // Start is called before the first frame update
    void Start()
    {
        ambience = GetComponentInParent<outdoorAmbienceScript>();
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only the name check links this trigger to the player, exactly as in the indoor trigger.
        if(other.transform.name == "Main Character")
        {
            ambience.Outdoors();
        }
    }
}
