using UnityEngine;

/// <summary>
/// Parent of the restaurant's event props (switch box, trash, toilets). When one of them is dealt
/// with it ends the running restaurant event as a success through eventSystemScript.
/// </summary>
public class restaurantEventSystem : MonoBehaviour
{
    /// <summary>
    /// Does nothing when no event is running, so a prop fixed outside an event plays no success.
    /// </summary>
    public void CompleteEvent()
    {
        eventSystemScript events = eventSystemScript.instance;
        if (events != null && events.eventActive)
        {
            events.FinishEvent(true);
        }
    }
}
