using UnityEngine;

/// <summary>
/// Stop control. It looks up stereoSystemScript on itself or a parent in Start.
/// </summary>
public class stereoStopButton : MonoBehaviour, ICrosshair, IInteractive
{
    stereoSystemScript system;

    public void Interact()
    {
        system.StopButton();
    }

    // Start is called before the first frame update
    void Start()
    {
        system = GetComponentInParent<stereoSystemScript>();
    }
}
