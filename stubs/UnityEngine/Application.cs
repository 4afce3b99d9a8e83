// Stand-in for the Unity engine: Application. persistentDataPath comes from the environment
// variable UNITY_PERSISTENT_DATA_PATH when it is set; OpenURL and Quit are recorded and logged,
// never acted on outside the program.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        internal static readonly List<string> openedUrls = new List<string>();
        internal static bool quitRequested;

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityStandIn");
                Directory.CreateDirectory(path);
                return path.Replace('\\', '/');
            }
        }

        public static string version => "1.0";

        public static int targetFrameRate { get; set; } = -1;

        public static bool isPlaying => true;

        public static void OpenURL(string url)
        {
            openedUrls.Add(url);
            Debug.Log("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            if (quitRequested) return;
            quitRequested = true;
            Debug.Log("Application.Quit");
            Engine.Quit();
        }
    }
}
