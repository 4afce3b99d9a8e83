/*
 * Toggles the runic control panel open and closed, but only while the panel reports canOpen;
 * otherwise it shows a hint.
 */
using UnityEngine;

public class runicControlPanelLeverScript : MonoBehaviour, ICrosshair, IInteractive
{
    public static runicControlPanelLeverScript instance;
    bool isOpen;

    void Awake()
    {
        instance = this;
    }

    public void Interact()
    {
        if (runicControlPanelSystem.instance.canOpen)
        {
            isOpen = !isOpen;

            if (isOpen)
            {
                runicControlPanelSystem.instance.Open();
            }
            if (isOpen == false)
            {
                runicControlPanelSystem.instance.Close();
            }
        }
        else
        {
            GameManagement.UtilityScript.ContextHint("I should only pull this if I need to...");
        }
    }

    /// <summary>
    /// Closes the panel without changing isOpen, so the next allowed pull still flips from the last
    /// pulled state.
    /// </summary>
    public void Close()
    {
        runicControlPanelSystem.instance.Close();
    }
}
