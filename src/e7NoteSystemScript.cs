using UnityEngine;

/// <summary>
/// Interaction target with an empty Interact, so interacting with it does nothing.
/// </summary>
public class e7NoteSystemScript : MonoBehaviour, ICrosshair, IInteractive
{
    public void Interact()
    {
        
    }

    
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
