// Stand-in for the Unity engine: RenderSettings and QualitySettings, kept for a host to read back.
// The quality levels are Unity's six default ones, Very Low to Ultra, with Ultra current; each
// keeps its own vSync, anti-aliasing and anisotropic filtering settings, and changing a setting
// changes it in the current level, as in Unity.
namespace UnityEngine
{
    public enum AnisotropicFiltering { Disable, Enable, ForceEnable }

    public static class RenderSettings
    {
        static RenderSettings() => Engine.onReset.Add(() => skybox = null);

        public static Material skybox { get; set; }
    }

    public static class QualitySettings
    {
        class Level
        {
            public int vSyncCount, antiAliasing;
            public AnisotropicFiltering anisotropicFiltering;
        }

        static Level[] levels;
        static int current;

        static QualitySettings()
        {
            Reset();
            Engine.onReset.Add(Reset);
        }

        static void Reset()
        {
            levels = new[]
            {
                // Very Low, Low, Medium, High, Very High, Ultra.
                new Level { vSyncCount = 0, antiAliasing = 0, anisotropicFiltering = AnisotropicFiltering.Disable },
                new Level { vSyncCount = 0, antiAliasing = 0, anisotropicFiltering = AnisotropicFiltering.Disable },
                new Level { vSyncCount = 1, antiAliasing = 0, anisotropicFiltering = AnisotropicFiltering.Enable },
                new Level { vSyncCount = 1, antiAliasing = 2, anisotropicFiltering = AnisotropicFiltering.Enable },
                new Level { vSyncCount = 1, antiAliasing = 4, anisotropicFiltering = AnisotropicFiltering.ForceEnable },
                new Level { vSyncCount = 1, antiAliasing = 4, anisotropicFiltering = AnisotropicFiltering.ForceEnable },
            };
            current = levels.Length - 1;
        }

        public static int GetQualityLevel() => current;

        public static void SetQualityLevel(int index) => SetQualityLevel(index, true);

        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => current = Mathf.Clamp(index, 0, levels.Length - 1);

        public static int vSyncCount { get => levels[current].vSyncCount; set => levels[current].vSyncCount = Mathf.Clamp(value, 0, 4); }

        public static int antiAliasing { get => levels[current].antiAliasing; set => levels[current].antiAliasing = value; }

        public static AnisotropicFiltering anisotropicFiltering
        {
            get => levels[current].anisotropicFiltering;
            set => levels[current].anisotropicFiltering = value;
        }
    }
}
