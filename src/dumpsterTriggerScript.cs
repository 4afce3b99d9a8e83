/*
 * Holds empty Start and Update hooks and does nothing at runtime.
 */
using UnityEngine;

public class dumpsterTriggerScript : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
