// Stand-in for the Unity engine: the audio filter components the scripts switch on and off.
namespace UnityEngine
{
    public sealed class AudioReverbFilter : Behaviour { }

    public sealed class AudioHighPassFilter : Behaviour { }
}
