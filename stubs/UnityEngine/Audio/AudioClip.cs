// Stand-in for the Unity engine: AudioClip, a sound asset that only knows its name and length.
// A blank placeholder from Resources.Load is 0 seconds long; AudioClip.Create makes one of a
// given length (lengthSamples / frequency seconds).
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        internal float lengthSeconds;

        internal AudioClip() { }

        public float length => lengthSeconds;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            if (channels <= 0) throw new ArgumentException("Number of channels in created clip must be greater than 0.");
            if (frequency <= 0) throw new ArgumentException("Frequency in created clip must be greater than 0.");
            if (lengthSamples <= 0) throw new ArgumentException("Length of created clip must be larger than 0.");
            return new AudioClip { name = name, lengthSeconds = lengthSamples / (float)frequency };
        }
    }
}
