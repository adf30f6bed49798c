// Stand-in for the engine's API, written from this project's calls: audio sources and clips. No
// sound is made; what would play is recorded.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name = "")
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        float level = 1;

        // Host API: whether the source plays, and the clips and volumes PlayOneShot played.
        public bool isPlaying { get; private set; }
        public List<(AudioClip clip, float volume)> oneShots { get; private set; } = new List<(AudioClip, float)>();

        public float volume
        {
            get => level;
            set => level = Math.Clamp(value, 0f, 1f);
        }

        // Play on awake: becoming enabled on an active object starts the source.
        internal override void Enabled() => isPlaying = true;

        internal override void Disabled() => isPlaying = false;

        public void Play() => isPlaying = isActiveAndEnabled;

        public void Stop() => isPlaying = false;

        // As in the engine, a disabled source plays nothing.
        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            if (isActiveAndEnabled)
            {
                oneShots.Add((clip, volumeScale));
            }
        }

        internal override void AfterCopy()
        {
            isPlaying = false;
            oneShots = new List<(AudioClip, float)>();
        }
    }
}
