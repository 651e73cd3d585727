/*
 * Owns one AudioSource per configured sound group and plays clips picked from the sounds asset or
 * passed in by callers. Awake ties volume refresh to the static OnSFXChanged event and to ad start
 * and end, then creates the sources, routing music groups to the music mixer group and the rest to
 * SFX. A group's effective volume is its stored volume, gated by the music or SFX setting and by a
 * minimised flag that ads and focus loss set. Scheduled types are replayed from Update whenever
 * their source falls silent.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using JalvoVio;
using UnityEngine.Audio;
using System;

public class SoundPlayer : MonoBehaviour
{
    [SerializeField]
    private AudioMixerGroup mixerGroupSFX;

	[SerializeField]
	private AudioMixerGroup mixerGroupMusic;

	[SerializeField]
    private List<SoundGroup> soundGroups;

    [SerializeField]
    private Transform soundGroupPrefab;


    private List<SoundType> scheduledSoundTypes;

    /// <summary>
    /// Starts as an empty delegate so it can be invoked before anything subscribes.
    /// </summary>
    public static Action OnSFXChanged = () => { };

    private const int RANDOM_VARIATION = -1;

    void Awake()
    {
        // Applied once up front; groups whose source is not set yet are skipped by the null check
        // and get their volume in InstantiateAudioSources.
        OnSFXChangedAction();
        OnSFXChanged += OnSFXChangedAction;

        Singleton<AdAdapter>.Instance.OnAnyAdStarted += Mute;
        Singleton<AdAdapter>.Instance.OnAnyAdEnded += UnMute;

        scheduledSoundTypes = new List<SoundType>();
        InstantiateAudioSources();
    }

    void Start()
    {
        CheckMicrophoneMode();
    }

    void OnDestroy()
    {
        OnSFXChanged -= OnSFXChangedAction;

        Singleton<AdAdapter>.Instance.OnAnyAdStarted -= Mute;
        Singleton<AdAdapter>.Instance.OnAnyAdEnded -= UnMute;
    }


    void Update()
    {
        // When a scheduled type's source stops, a new random clip of that type starts, so the type
        // keeps sounding as a shuffled sequence.
        foreach (SoundType soundType in scheduledSoundTypes)
        {
            SoundGroup soundGroup = GetSoundGroup(soundType);
            if (!soundGroup.audioSource.isPlaying)
                PlaySound(soundType);
        }
    }

    void Mute()
    {
        SetIsAppMinimisedToAllSoundGroups(true);
    }

    void UnMute()
    {
        SetIsAppMinimisedToAllSoundGroups(false);
    }

    void OnApplicationFocus(bool focus)
    {
        SetIsAppMinimisedToAllSoundGroups(!focus);
    }

    void OnSFXChangedAction()
    {
        foreach (SoundGroup soundGroup in soundGroups)
        {
            if (soundGroup != null && soundGroup.audioSource != null)
            {
                soundGroup.RefreshVolume();
            }
        }
        CheckMicrophoneMode();
    }

    void CheckMicrophoneMode()
    {
        // Microphone mode lowers both mixers through their exposed volume parameters; otherwise
        // both are set back to 0.
        if (DeviceData.IsMicrophoneMode)
        {
            mixerGroupSFX.audioMixer.SetFloat("SFXVolume", -25);
            mixerGroupMusic.audioMixer.SetFloat("MusicVolume", -17.5f);
        }
        else
        {
            mixerGroupSFX.audioMixer.SetFloat("SFXVolume", 0);
            mixerGroupMusic.audioMixer.SetFloat("MusicVolume", 0);
        }
    }

    public void SetIsAppMinimisedToAllSoundGroups(bool isMinimised)
    {
        foreach (SoundGroup soundGroup in soundGroups)
        {
            if (soundGroup != null && soundGroup.audioSource != null)
                soundGroup.SetIsAppMinimised(isMinimised);
        }
    }

    public void PlaySound(SoundType soundType, bool loop, float delay, int variation)
    {
        SoundGroup soundGroup = GetSoundGroup(soundType);

        if (soundGroup != null)
        {
            // -1 picks at random; any other value is clamped into the set, e.g. 5 with 3 clips
            // plays index 2 and -4 plays index 0.
            if (variation == RANDOM_VARIATION)
            {
                soundGroup.audioSource.clip = DBs.SoundsDB.GetSoundSet(soundType).clips.RandomElement();
            }
            else
            {
                variation = Mathf.Clamp(variation, 0, (DBs.SoundsDB.GetSoundSet(soundType).clips.Count - 1));
                soundGroup.audioSource.clip = DBs.SoundsDB.GetSoundSet(soundType).clips[variation];
            }

            // Zero delay plays now: plain groups restart the source with Play, overlapping ones
            // use PlayOneShot so earlier clips keep sounding.
            if (Mathf.Approximately(delay, 0))
            {
				if(!soundGroup.IsAllowingOverlapping())
				{
					soundGroup.audioSource.Play();
				} else
				{
					soundGroup.audioSource.PlayOneShot(soundGroup.audioSource.clip);
				}
			}
            else
            {
                // With a delay, plain groups use PlayDelayed; overlapping ones wait in a coroutine
                // because PlayOneShot takes no delay.
                if (!soundGroup.IsAllowingOverlapping())
					soundGroup.audioSource.PlayDelayed(delay);
				else
				{
					StartCoroutine(PlayOneShotDelayed(soundGroup.audioSource, delay));
				}

			}
            // Set after playback starts; it applies to the source's own Play, while PlayOneShot
            // clips do not loop.
            soundGroup.audioSource.loop = loop;
        }
    }

    public void PlaySound(SoundType soundType)
    {
        PlaySound(soundType, false, 0, RANDOM_VARIATION);
    }

    public void PlaySound(SoundType soundType, bool loop)
    {
        PlaySound(soundType, loop, 0, RANDOM_VARIATION);
    }

    public void PlaySound(SoundType soundType, int variation)
    {
        PlaySound(soundType, false, 0, variation);
    }

    public void PlaySound(SoundType soundType, float delay)
    {
        PlaySound(soundType, false, delay, RANDOM_VARIATION);
    }

    public void PlaySound(SoundType soundType, float delay, int variation)
    {
        PlaySound(soundType, false, delay, variation);
    }

    /// <summary>
    /// Plays the given clip directly, bypassing the sounds asset and the overlap setting, and
    /// stores volume as the group's base volume for later plays too.
    /// </summary>
    public void PlaySound(SoundType soundType, AudioClip clip, bool loop = false, float volume = 1)
    {
        SoundGroup soundGroup = GetSoundGroup(soundType);
        if (soundGroup != null)
        {
            soundGroup.SetVolume(volume);
            soundGroup.audioSource.clip = clip;
            soundGroup.audioSource.loop = loop;
            soundGroup.audioSource.Play();
        }
    }

    public void StopSound(SoundType soundType)
    {
        SoundGroup soundGroup = GetSoundGroup(soundType);

        if (soundGroup != null)
        {
            soundGroup.audioSource.Stop();
        }
    }

    public void ScheduleSoundGroup(SoundType soundType)
    {
        // A type added twice sits in the list twice, and one UnScheduleSoundGroup removes only one
        // copy.
        scheduledSoundTypes.Add(soundType);

        PlaySound(soundType);
    }

    public void UnScheduleSoundGroup(SoundType soundType)
    {
        scheduledSoundTypes.Remove(soundType);

        StopSound(soundType);
    }

    public int GetSoundsCount(SoundType soundType)
    {
        SoundGroup soundGroup = GetSoundGroup(soundType);
        if (soundGroup != null)
        {
            return DBs.SoundsDB.GetSoundSet(soundType).clips.Count;
        }
        return 0;
    }

    private SoundGroup GetSoundGroup(SoundType soundType)
    {
        // Returns the first group of that type; a missing group is logged and null returned, which
        // PlaySound, StopSound and GetSoundsCount check.
        SoundGroup soundGroup = soundGroups.Find(x => x.type == soundType);

        if (soundGroup == null)
            Debug.LogError("SoundManager. NoSoundGroupFor: " + soundType);

        return soundGroup;
    }

    private void InstantiateAudioSources()
    {
        foreach (var soundGroup in soundGroups)
        {
            // Each group gets its own prefab instance under this object, with play-on-awake off so
            // nothing sounds until requested.
            Transform soundGroupInstance = Instantiate(soundGroupPrefab, transform);
            soundGroup.audioSource = soundGroupInstance.GetComponent<AudioSource>();

            soundGroup.audioSource.playOnAwake = false;
            soundGroup.RefreshVolume();

            if (soundGroup.IsMusic)
            {
				soundGroup.audioSource.outputAudioMixerGroup = mixerGroupMusic;
            }
            else
            {
				soundGroup.audioSource.outputAudioMixerGroup = mixerGroupSFX;
			}
        }
    }
	IEnumerator PlayOneShotDelayed(AudioSource audioSource, float delay)
	{
		yield return new WaitForSeconds(delay);
		// The clip is read after the wait, so a clip assigned in between is the one played.
		audioSource.PlayOneShot(audioSource.clip);
	}

	[Serializable]
    public class SoundGroup
    {
        public SoundType type;

        [SerializeField]
        private bool allowOverlapping;

        [SerializeField]
        private bool isMusic;

        [HideInInspector]
        public AudioSource audioSource;

		public bool IsMusic { get { return isMusic; } }

		[SerializeField]
        private float volume = 0.5f;

        bool isAppMinimised;

        /// <summary>
        /// E.g. a music group at 0.5 returns 0.5 only while music is enabled and the app is not
        /// minimised, else 0.
        /// </summary>
        public float GetVolume()
        {
            if (isMusic)
                return DeviceData.Music && !isAppMinimised ? volume : 0;
            else
                return DeviceData.SFX && !isAppMinimised ? volume : 0;

        }

        public void SetVolume(float volume)
        {
            this.volume = volume;
            RefreshVolume();
        }

        public void RefreshVolume()
        {
            audioSource.volume = GetVolume();
        }

        public void SetIsAppMinimised(bool value)
        {
            isAppMinimised = value;
            RefreshVolume();
        }

		public bool IsAllowingOverlapping()
		{
			return allowOverlapping;
		}
	}
}
