using UnityEngine;

/// <summary>
/// Light occlusion helper that lightFixtureScript keeps a reference to. Nothing calls into it, so
/// it has no members of its own.
/// </summary>
public class lightOcclusionScript : MonoBehaviour
{

}
