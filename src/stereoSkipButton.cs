using UnityEngine;

/// <summary>
/// Skip control. The stereoSystemScript must sit on this object or a parent.
/// </summary>
public class stereoSkipButton : MonoBehaviour, ICrosshair, IInteractive
{
    stereoSystemScript system;

    public void Interact()
    {
        system.SkipButton();
    }

    // Start is called before the first frame update
    void Start()
    {
        system = GetComponentInParent<stereoSystemScript>();
    }
}
