// Replacement for the Steamworks.NET package: SteamManager, the wrapper's component that starts
// the Steam API. No Steam client runs here, so it is never initialized.
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    public static bool Initialized => false;
}
