// Stand-in for the Unity engine: AudioSource. Nothing is heard: a source keeps what it was told
// and plays its clip until the clip's length has passed (time advances by scaled deltaTime times
// pitch), then stops or wraps when looping. AudioListener.pause holds it unless it ignores the
// listener's pause. One-shots, and clips played at a point, are recorded for the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour, IEngineUpdate, IEngineComponent
    {
        internal sealed class OneShot
        {
            public AudioClip clip;
            public double remaining;
        }

        static AudioSource() => Engine.onReset.Add(() => playedAtPoint.Clear());

        // Every AudioSource.PlayClipAtPoint call since the last Host.Reset, in order.
        internal static readonly List<(AudioClip clip, Vector3 position, float volume)> playedAtPoint = new List<(AudioClip, Vector3, float)>();

        AudioClip clipRef;
        float volumeValue = 1f;
        float pitchValue = 1f;
        float spatialBlendValue;
        [NonSerialized] bool playing, paused;
        [NonSerialized] double playTime;
        [NonSerialized] internal readonly List<OneShot> oneShotsPlaying = new List<OneShot>();

        // What this source was asked to play, in order: each clip started by Play (and by
        // playOnAwake), and each clip given to PlayOneShot.
        [NonSerialized] internal readonly List<AudioClip> played = new List<AudioClip>();
        [NonSerialized] internal readonly List<AudioClip> oneShots = new List<AudioClip>();

        public AudioClip clip
        {
            get => clipRef;
            set
            {
                if (ReferenceEquals(clipRef, value)) return;
                clipRef = value;
                playing = paused = false;
                playTime = 0d;
            }
        }

        public float volume { get => volumeValue; set => volumeValue = Mathf.Clamp01(value); }

        public float pitch { get => pitchValue; set => pitchValue = Mathf.Clamp(value, -3f, 3f); }

        public float spatialBlend { get => spatialBlendValue; set => spatialBlendValue = Mathf.Clamp01(value); }

        public bool loop { get; set; }

        public bool ignoreListenerPause { get; set; }

        public bool playOnAwake { get; set; } = true;

        public bool isPlaying => playing && !paused || oneShotsPlaying.Count > 0;

        public float time
        {
            get => (float)playTime;
            set => playTime = Mathf.Clamp(value, 0f, ClipLength);
        }

        float ClipLength => Object.Alive(clipRef) ? clipRef.length : 0f;

        bool Playable()
        {
            if (isActiveAndEnabled) return true;
            Debug.LogWarning("Can not play a disabled audio source");
            return false;
        }

        public void Play()
        {
            if (!Object.Alive(clipRef) || !Playable()) return;
            if (playing && paused)
            {
                paused = false;
                return;
            }
            playing = true;
            paused = false;
            playTime = 0d;
            played.Add(clipRef);
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (!Object.Alive(clip))
            {
                Debug.LogWarning("PlayOneShot was called with a null AudioClip.");
                return;
            }
            if (!Playable()) return;
            oneShots.Add(clip);
            oneShotsPlaying.Add(new OneShot { clip = clip, remaining = clip.length });
        }

        public void Stop()
        {
            playing = paused = false;
            playTime = 0d;
            oneShotsPlaying.Clear();
        }

        public void Pause()
        {
            if (playing) paused = true;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => PlayClipAtPoint(clip, position, 1f);

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            playedAtPoint.Add((clip, position, volume));
            var gameObject = new GameObject("One shot audio");
            gameObject.transform.position = position;
            var source = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
            source.clip = clip;
            source.spatialBlend = 1f;
            source.volume = volume;
            source.Play();
            Object.Destroy(gameObject, clip.length * (Time.timeScale < 0.01f ? 0.01f : Time.timeScale));
        }

        void IEngineComponent.OnEnabled()
        {
            if (playOnAwake) Play();
        }

        void IEngineComponent.OnDisabled() => Stop();

        void IEngineUpdate.EngineUpdate(float deltaTime)
        {
            if (AudioListener.pause && !ignoreListenerPause) return;
            // Unity's audio does not slow with Time.timeScale, and a negative pitch plays the clip
            // backwards; here the clock runs on scaled time by the pitch's size.
            double step = deltaTime * Math.Abs(pitchValue);
            for (int i = oneShotsPlaying.Count - 1; i >= 0; i--)
                if ((oneShotsPlaying[i].remaining -= step) <= 0d) oneShotsPlaying.RemoveAt(i);
            if (!playing || paused) return;
            float length = ClipLength;
            playTime += step;
            if (playTime < length) return;
            if (loop && length > 0f) playTime %= length;
            else
            {
                playing = false;
                playTime = 0d;
            }
        }
    }
}
