// Replacement for the Unity User Reporting package: the reporting client that Configure sets up,
// and UserReportingMonitor, the base of monitors that send a report when triggered. No report
// leaves the program: the client keeps the reports it was given.
using System.Collections.Generic;
using Unity.Cloud.UserReporting;
using Unity.Cloud.UserReporting.Plugin;
using UnityEngine;

namespace Unity.Cloud.UserReporting
{
    public class UserReportingClient
    {
        // Each report sent: the monitor that took it and the game time it was taken at.
        internal readonly List<(string monitor, float time)> sentReports = new List<(string, float)>();

        internal void SendUserReport(string monitor) => sentReports.Add((monitor, Time.time));
    }
}

namespace Unity.Cloud.UserReporting.Plugin
{
    public static class UnityUserReporting
    {
        public static UserReportingClient CurrentClient { get; private set; }

        static UnityUserReporting() => Engine.onReset.Add(() => CurrentClient = null);

        public static void Configure() => CurrentClient = new UserReportingClient();
    }
}

public class UserReportingMonitor : MonoBehaviour
{
    void Start()
    {
        if (UnityUserReporting.CurrentClient == null) UnityUserReporting.Configure();
    }

    // Takes a user report now and sends it through the current client.
    public void Trigger()
    {
        if (UnityUserReporting.CurrentClient == null) UnityUserReporting.Configure();
        UnityUserReporting.CurrentClient.SendUserReport(GetType().Name);
    }
}
