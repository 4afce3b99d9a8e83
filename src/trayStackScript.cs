/*
 * Spawns a food tray above this stack on interaction, as long as tas.index is below 12.
 */
using UnityEngine;

public class trayStackScript : MonoBehaviour, ICrosshair, IInteractive
{
    [SerializeField] private trayAssemblyScript tas;

    public void Interact()
    {
        if (tas.index < 12)
        {
            GameObject tray = Instantiate(Resources.Load<GameObject>("Restaurant Items/Food Tray"), transform.position + Vector3.up * 0.5f, Quaternion.identity);
            // Turns the tray 90 degrees about Y.
            tray.transform.Rotate(0, 90, 0);
            tas.AddTray();
        }
    }
}
