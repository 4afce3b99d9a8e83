// Stand-in for the Unity engine: UnityEngine.Video VideoClip and VideoPlayer. Nothing is shown: a
// player keeps its clip and play state, advances its time while playing (scaled time) and raises
// loopPointReached when the clip's length has passed, then stops, or starts over when looping.
using System;
using System.Collections.Generic;

namespace UnityEngine.Video
{
    /// <summary>
    /// The play state lives in two flags, so Pause leaves the player counted as started and a later
    /// Play resumes without a new entry in played, while Stop clears both. The engine's enable hook
    /// calls Play when playOnAwake is set, and the disable hook calls Stop.
    /// </summary>
    public sealed class VideoClip : Object
    {
        internal double lengthSeconds;

        internal VideoClip() { }

        internal VideoClip(string name, double length)
        {
            this.name = name;
            lengthSeconds = length;
        }

        public double length => lengthSeconds;
    }

    public sealed class VideoPlayer : Behaviour, IEngineUpdate, IEngineComponent
    {
        public delegate void EventHandler(VideoPlayer source);

        VideoClip clipRef;
        [NonSerialized] bool playing, paused;
        [NonSerialized] double playTime;

        // Each clip started (by Play or playOnAwake), in order.
        [NonSerialized] internal readonly List<VideoClip> played = new List<VideoClip>();

        public event EventHandler loopPointReached;

        public VideoClip clip
        {
            get => clipRef;
            set
            {
                if (ReferenceEquals(clipRef, value)) return;
                clipRef = value;
                playTime = 0d;
                if (playing && Object.Alive(value)) played.Add(value);
            }
        }

        public bool playOnAwake { get; set; } = true;

        public bool isLooping { get; set; }

        public bool isPlaying => playing && !paused && Object.Alive(clipRef);

        public double time
        {
            get => playTime;
            set => playTime = Math.Max(0d, value);
        }

        double ClipLength => Object.Alive(clipRef) ? clipRef.length : 0d;

        public void Play()
        {
            if (!isActiveAndEnabled) return;
            if (playing && !paused) return;
            if (!playing && Object.Alive(clipRef)) played.Add(clipRef);
            if (Object.Alive(clipRef) && playTime >= ClipLength) playTime = 0d;
            playing = true;
            paused = false;
        }

        public void Pause()
        {
            if (!isActiveAndEnabled) return;
            playing = true;
            paused = true;
        }

        public void Stop()
        {
            playing = paused = false;
            playTime = 0d;
        }

        void IEngineComponent.OnEnabled()
        {
            if (playOnAwake) Play();
        }

        void IEngineComponent.OnDisabled() => Stop();

        void IEngineUpdate.EngineUpdate(float deltaTime)
        {
            if (!isPlaying || !Object.Alive(clipRef)) return;
            double length = ClipLength;
            playTime += deltaTime;
            if (playTime < length) return;
            if (isLooping && length > 0d) playTime %= length;
            else
            {
                playing = false;
                playTime = length;
            }
            loopPointReached?.Invoke(this);
        }
    }
}
