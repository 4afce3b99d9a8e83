/*
 * When this object is destroyed, lowers the lobby trash duty's count by one and asks it to check
 * for completion.
 */
using UnityEngine;

public class trashItemScript : MonoBehaviour
{
    private void OnDestroy()
    {
        duty_LobbyTrash duty = duty_LobbyTrash.instance;
        if (duty != null)
        {
            duty.trashCount -= 1;
            duty.CheckComplete();
        }
    }
}
