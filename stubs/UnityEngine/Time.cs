// Stand-in for the Unity engine: Time, advanced by the stand-in's frame loop.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        // Inside FixedUpdate (and the coroutines resumed there) deltaTime is the fixed step, as in Unity.
        public static float deltaTime { get => inFixedStep ? fixedDeltaTime : frameDeltaTime; private set => frameDeltaTime = value; }
        static float frameDeltaTime;
        internal static bool inFixedStep;
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup => unscaledTime;

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
