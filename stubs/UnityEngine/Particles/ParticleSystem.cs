// Stand-in for the Unity engine: ParticleSystem. Nothing is drawn and no particles are simulated:
// a system keeps whether it is playing and for how long. It plays on becoming active when
// playOnAwake is set (the default); a non-looping system stops after its duration, a looping one
// plays until stopped. Play and Stop act on the child systems too, as Unity's do by default.
using System;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component, IEngineUpdate, IEngineComponent
    {
        // The main module's settings, set by the host as the prefab or scene would (Unity's defaults).
        internal bool playOnAwake = true;
        internal bool loop = true;
        internal float duration = 5f;

        [NonSerialized] bool playing;
        [NonSerialized] internal float time;

        // How many times this system was started by Play or playOnAwake.
        [NonSerialized] internal int playCount;

        public bool isPlaying => playing;

        public void Play()
        {
            foreach (ParticleSystem system in gameObject.GetComponentsInChildren<ParticleSystem>()) system.Begin();
        }

        public void Stop()
        {
            foreach (ParticleSystem system in gameObject.GetComponentsInChildren<ParticleSystem>(true))
            {
                system.playing = false;
                system.time = 0f;
            }
        }

        void Begin()
        {
            if (playing || !gameObject.activeInHierarchy) return;
            playing = true;
            time = 0f;
            playCount++;
        }

        void IEngineComponent.OnEnabled()
        {
            if (playOnAwake) Begin();
        }

        void IEngineComponent.OnDisabled()
        {
            playing = false;
            time = 0f;
        }

        void IEngineUpdate.EngineUpdate(float deltaTime)
        {
            if (!playing) return;
            time += deltaTime;
            if (!loop && time >= duration)
            {
                playing = false;
                time = 0f;
            }
        }
    }
}
