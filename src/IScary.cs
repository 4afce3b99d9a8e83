using UnityEngine;

/// <summary>
/// Implemented by scares that scareManagerScript can pick from; a scare that has already happened
/// is skipped.
/// </summary>
public interface IScary
{
    bool hasHappened { get; set; }

    void StartScare();
}
