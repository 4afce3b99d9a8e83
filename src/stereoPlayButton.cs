using UnityEngine;

/// <summary>
/// Play control. It needs a stereoSystemScript on itself or a parent, found in Start.
/// </summary>
public class stereoPlayButton : MonoBehaviour, ICrosshair, IInteractive
{
    stereoSystemScript system;

    public void Interact()
    {
        system.ResumeButton();
    }

    // Start is called before the first frame update
    void Start()
    {
        system = GetComponentInParent<stereoSystemScript>();
    }
}
