using UnityEngine;

/// <summary>
/// Keeps a carried item alive through the next scene load. progressManager removes the component
/// once the item is back in the player's hands, and the item then belongs to the scene again.
/// </summary>
public class dontDestroyOnLoadTemp : MonoBehaviour
{
    void Awake()
    {
        // Only a root object can be kept; a child is kept with its root.
        if (transform.parent == null)
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
