// Stand-in for the Unity engine: UnityEngine.Analytics. No analytics service is reached; the events
// sent are recorded for a host to read back.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

    public static class Analytics
    {
        internal static readonly List<string> sentEvents = new List<string>();

        static Analytics() => Engine.onReset.Add(sentEvents.Clear);

        public static AnalyticsResult CustomEvent(string customEventName)
        {
            sentEvents.Add(customEventName);
            return AnalyticsResult.Ok;
        }
    }
}
