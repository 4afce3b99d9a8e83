// Stand-in for the Unity engine: Screen, Cursor, SystemInfo and ScreenCapture. The screen is a
// 1920x1080 fullscreen window on a 1920x1080 60 Hz desktop until a script changes it; a screenshot
// is a blank PNG of the screen's size, since nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public enum CursorLockMode { None, Locked, Confined }

    public static class Screen
    {
        static Screen()
        {
            Reset();
            Engine.onReset.Add(Reset);
        }

        static void Reset()
        {
            width = 1920;
            height = 1080;
            fullScreen = true;
        }

        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; set; }

        // In a window this is the desktop's mode; in fullscreen, the mode the screen was set to.
        public static Resolution currentResolution => fullScreen
            ? new Resolution { width = width, height = height, refreshRate = 60 }
            : new Resolution { width = 1920, height = 1080, refreshRate = 60 };

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Cursor
    {
        static Cursor()
        {
            Reset();
            Engine.onReset.Add(Reset);
        }

        static void Reset()
        {
            lockState = CursorLockMode.None;
            visible = true;
        }

        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; }
    }

    public static class SystemInfo
    {
        static readonly string[] cpuInfo = File.Exists("/proc/cpuinfo") ? File.ReadAllLines("/proc/cpuinfo") : new string[0];

        static string CpuField(string key) => cpuInfo.Where(l => l.StartsWith(key)).Select(l => l.Substring(l.IndexOf(':') + 1).Trim()).FirstOrDefault();

        public static string processorType
            => CpuField("model name") ?? Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER") ?? RuntimeInformation.ProcessArchitecture.ToString();

        public static int processorFrequency
            => double.TryParse(CpuField("cpu MHz"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double mhz) ? (int)mhz : 0;

        public static string graphicsDeviceName => "Stand-in (no GPU)";
        public static string graphicsDeviceVersion => "NULL 1.0 [1.0]";
        public static int graphicsMemorySize => 0;
    }

    public static class ScreenCapture
    {
        // The full paths of the screenshots written, in order.
        internal static readonly List<string> saved = new List<string>();

        static ScreenCapture() => Engine.onReset.Add(saved.Clear);

        public static void CaptureScreenshot(string filename)
        {
            string path = Path.GetFullPath(filename);
            File.WriteAllBytes(path, Png.Blank(Screen.width, Screen.height));
            saved.Add(path);
        }

        public static Texture2D CaptureScreenshotAsTexture() => new Texture2D(Screen.width, Screen.height);
    }
}
