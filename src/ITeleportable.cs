using UnityEngine;

/// <summary>
/// Implemented by the "Teleport" markers the antagonist can jump to; only a usable marker counts.
/// </summary>
public interface ITeleportable
{
    bool usable { get; set; }
}
