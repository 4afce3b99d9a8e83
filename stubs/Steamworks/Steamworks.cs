// Replacement for the Steamworks.NET package: the Steam platform service. No Steam client runs
// here, so SteamManager.Initialized and IsSteamRunningOnSteamDeck are false. The scripts call
// SteamUserStats without checking Initialized, so achievements set in this run are kept and read
// back; overlay pages asked for are recorded. Host.Reset clears them.
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
    public static class SteamAPI
    {
        internal static bool shutDown;

        static SteamAPI() => Engine.onReset.Add(() => shutDown = false);

        public static void Shutdown() => shutDown = true;
    }

    public static class SteamUserStats
    {
        internal static readonly HashSet<string> achieved = new HashSet<string>();
        internal static readonly HashSet<string> stored = new HashSet<string>();

        static SteamUserStats() => Engine.onReset.Add(() =>
        {
            achieved.Clear();
            stored.Clear();
        });

        public static bool SetAchievement(string pchName)
        {
            achieved.Add(pchName);
            return true;
        }

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            pbAchieved = achieved.Contains(pchName);
            return true;
        }

        // Sends the achievements set so far to the (absent) server: they count as stored.
        public static bool StoreStats()
        {
            stored.UnionWith(achieved);
            return true;
        }
    }

    public static class SteamFriends
    {
        internal static readonly List<string> overlayPages = new List<string>();

        static SteamFriends() => Engine.onReset.Add(() => overlayPages.Clear());

        public static void ActivateGameOverlayToWebPage(string pchURL)
        {
            overlayPages.Add(pchURL);
            Debug.Log("SteamFriends.ActivateGameOverlayToWebPage: " + pchURL);
        }
    }

    public static class SteamUtils
    {
        public static bool IsSteamRunningOnSteamDeck() => false;
    }
}
