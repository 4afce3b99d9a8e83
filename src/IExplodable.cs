using UnityEngine;

/// <summary>
/// Implemented by objects that react when a bomb or egg explodes next to them.
/// </summary>
public interface IExplodable
{
    void OnExplosion();
}
