/*
 * Starts the cave sequence once, the first time the main character enters this trigger.
 */
using UnityEngine;

public class sammyTrigger : MonoBehaviour
{
    bool hashap;
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Main Character" && !hashap)
        {
            hashap = true;
            caveSceneScript.instance.StartSequence();
        }
    }
}
