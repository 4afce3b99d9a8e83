/*
 * Keeps the parent microwave's items list in step with what is inside this trigger zone: objects
 * carrying an IImmersiveItem are added on entry, and any object is removed on exit.
 */
using System.Collections.Generic;
using UnityEngine;

public class microwaveCookZone : MonoBehaviour
{
    private microwaveScript mw;
    // Start is called before the first frame update
    void Start()
    {
        mw = GetComponentInParent<microwaveScript>();
    }

    void OnTriggerEnter(Collider other)
    {
        // An object whose colliders enter more than once gets more than one entry, and each exit
        // removes only one of them.
        if (other.transform.GetComponent<IImmersiveItem>() != null)
        mw.items.Add(other.transform.gameObject);
    }

    void OnTriggerExit(Collider other)
    {
        // Remove does nothing for an object that was never added, so objects without
        // IImmersiveItem need no check here.
        mw.items.Remove(other.transform.gameObject);
    }
}
