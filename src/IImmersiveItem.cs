using UnityEngine;

/// <summary>
/// Marker interface with no members; physical items that react to heat, cold and water implement
/// it so cooking zones can recognise them by type.
/// </summary>
public interface IImmersiveItem
{

}
