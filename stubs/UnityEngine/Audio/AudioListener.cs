// Stand-in for the Unity engine: AudioListener, the ears of the scene. Its static volume and
// pause are kept for the host to read; pause holds every AudioSource that does not ignore it.
namespace UnityEngine
{
    public sealed class AudioListener : Behaviour
    {
        static AudioListener() => Engine.onReset.Add(() =>
        {
            volume = 1f;
            pause = false;
        });

        public static float volume { get; set; } = 1f;

        public static bool pause { get; set; }
    }
}
