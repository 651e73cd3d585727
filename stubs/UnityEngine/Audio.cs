// Stand-in for UnityEngine's audio (the Unity engine is not here): clips, sources that remember what plays and for how long, mixers, and a microphone whose loudness the host sets.
using UnityEngine.Audio;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        internal bool isMicrophone;

        internal AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; private set; }
    }

    public sealed class AudioSource : Behaviour
    {
        double playStart;
        double oneShotEnd;
        bool playing;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public AudioMixerGroup outputAudioMixerGroup { get; set; }

        public bool isPlaying
        {
            get
            {
                double now = Time.unscaledTimeAsDouble;
                bool main = playing && clip != null && now >= playStart && (loop || clip.isMicrophone || now < playStart + clip.length);
                return main || now < oneShotEnd;
            }
        }

        public void Play()
        {
            PlayDelayed(0f);
        }

        public void PlayDelayed(float delay)
        {
            playing = true;
            playStart = Time.unscaledTimeAsDouble + delay;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot != null) oneShotEnd = System.Math.Max(oneShotEnd, Time.unscaledTimeAsDouble + oneShot.length);
        }

        public void Stop()
        {
            playing = false;
            oneShotEnd = 0;
        }

        // What the source plays now: a microphone clip gives the loudness the host set, anything else silence.
        public void GetOutputData(float[] samples, int channel)
        {
            bool hearing = playing && clip != null && clip.isMicrophone;
            for (int index = 0; index < samples.Length; index++) samples[index] = hearing ? Player.MicrophoneLevel : 0f;
        }
    }

    public static class Microphone
    {
        /// <summary>
        /// Records nothing: the device name and frequency are ignored, and the clip only lasts
        /// lengthSec; its loudness comes from Player.MicrophoneLevel.
        /// </summary>
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            return new AudioClip("Microphone", lengthSec) { isMicrophone = true };
        }

        public static void End(string deviceName)
        {
        }
    }
}

namespace UnityEngine.Audio
{
    public sealed class AudioMixer : Object
    {
        internal AudioMixer(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Stores nothing and always returns true; Unity's returns false for a name the mixer does
        /// not expose.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            return true;
        }
    }

    public sealed class AudioMixerGroup : Object
    {
        internal AudioMixerGroup(string name)
        {
            this.name = name;
            audioMixer = new AudioMixer(name);
        }

        public AudioMixer audioMixer { get; private set; }
    }
}
