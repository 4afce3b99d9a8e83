using UnityEngine;

/// <summary>
/// Crosshair button that starts the terminal or submits the current pick.
/// </summary>
public class pipeSequence_Select : MonoBehaviour, ICrosshair, IInteractive
{
    pipeSequenceScript pipe;
    public void Interact()
    {
        this.pipe.SelectItem();
    }

    // Start is called before the first frame update
    void Start()
    {
        this.pipe = GetComponentInParent<pipeSequenceScript>();
    }
}
