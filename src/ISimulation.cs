using UnityEngine;

/// <summary>
/// Marker interface with no members; the managers that run a simulation implement it so they can
/// be recognised by type.
/// </summary>
public interface ISimulation
{

}
