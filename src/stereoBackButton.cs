/*
 * Forwards each interaction to the back action of the stereo system found on one of this object's
 * parents.
 */
using UnityEngine;

public class stereoBackButton : MonoBehaviour, ICrosshair, IInteractive {

    stereoSystemScript system;

    public void Interact()
    {
        
        system.BackButton();
        
    }

    // Use this for initialization
    void Start () {
        system = GetComponentInParent<stereoSystemScript>();
    }
}
