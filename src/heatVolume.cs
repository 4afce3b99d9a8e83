/*
 * Sets hot on an immersiveItemScript when its collider enters this trigger and clears it on exit.
 * Colliders whose own object lacks that component are ignored.
 */
using UnityEngine;

public class heatVolume : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        var item = other.transform.GetComponent<immersiveItemScript>();

        if (item == null)
        {
            return;
        }

        item.hot = true;
    }

    private void OnTriggerExit(Collider other)
    {
        var item = other.transform.GetComponent<immersiveItemScript>();

        if (item == null)
        {
            return;
        }

        item.hot = false;
    }
}
