/*
 * Whenever this object is enabled on a Steam Deck, it fires the inspector-assigned action, not
 * just once.
 */
using Steamworks;
using UnityEngine.Events;

public class steamDeckCheck : UnityEngine.MonoBehaviour
{
    public UnityEvent action;

    private void OnEnable()
    {
        if (progressManager.instance.onDeck)
        {
            action.Invoke();
        }
    }
}
