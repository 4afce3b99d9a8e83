using GameManagement;
using UnityEngine;

public class backpackInventoryControl : MonoBehaviour, ICrosshair, IInteractive
{
    public void Interact()
    {
        // Pauses the player and frees the cursor for the inventory; nothing here undoes this.
        UtilityScript.PausePlayer();
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
