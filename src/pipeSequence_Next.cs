using UnityEngine;

/// <summary>
/// Crosshair button that moves the terminal selection forward.
/// </summary>
public class pipeSequence_Next : MonoBehaviour, ICrosshair, IInteractive
{
    pipeSequenceScript pipe;
    public void Interact()
    {
        this.pipe.NextSelection();
    }
    // Start is called before the first frame update
    void Start()
    {
        this.pipe = GetComponentInParent<pipeSequenceScript>();
    }
}
