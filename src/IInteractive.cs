/*
 * Declares the one Interact call that interactive scene objects implement.
 */
using UnityEngine;

public interface IInteractive
{
    void Interact();
}
