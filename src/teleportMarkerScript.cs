using UnityEngine;

/// <summary>
/// A "Teleport" marker the antagonist can jump to (it lands on the marker's parent). The marker is
/// usable while the player can't see it, so the antagonist never appears in plain view; the
/// marker's renderer tells when a camera sees it.
/// </summary>
public class teleportMarkerScript : MonoBehaviour, ITeleportable
{
    public bool usable { get; set; } = true;

    private void OnBecameVisible()
    {
        usable = false;
    }

    private void OnBecameInvisible()
    {
        usable = true;
    }
}
