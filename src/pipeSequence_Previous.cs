using UnityEngine;

/// <summary>
/// Crosshair button that moves the terminal selection back.
/// </summary>
public class pipeSequence_Previous : MonoBehaviour, ICrosshair, IInteractive
{
    pipeSequenceScript pipe;
    public void Interact()
    {
        this.pipe.PreviousSelection();
    }
    // Start is called before the first frame update
    void Start()
    {
        this.pipe = GetComponentInParent<pipeSequenceScript>();
    }
}
