using UnityEngine;

/// <summary>
/// Implemented by objects that are worth an amount of money.
/// </summary>
public interface IValue
{
    int value { get; set; }
}
