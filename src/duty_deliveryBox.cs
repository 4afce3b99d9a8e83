using UnityEngine;

/// <summary>
/// A delivery box for the deliveries duty: counts itself once as moved when it enters the indoor
/// shelves' trigger.
/// </summary>
public class duty_deliveryBox : MonoBehaviour
{
    private bool counted;
    private void OnTriggerEnter(Collider other)
    {
        if (!counted && other.name == "Indoor Shelves")
        {
            counted = true;
            duty_deliveries.instance.CheckComplete();
        }
    }
}
