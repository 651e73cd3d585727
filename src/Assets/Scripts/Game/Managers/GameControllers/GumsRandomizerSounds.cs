/*
 * Plays the randomizer's clips through SoundManager but mutes them while any ad runs. It tracks
 * AdAdapter's ad start and end events only while the component is enabled.
 */
using JalvoVio;
using UnityEngine;

public class GumsRandomizerSounds : MonoBehaviour
{
    [SerializeField] private AudioClip idleSFX = default;
    [SerializeField] private AudioClip randomizationSFX = default;

    /// <summary>
    /// Starts true, so clips play until an ad start event arrives.
    /// </summary>
    private bool soundsEnabled = true;

    private void OnEnable()
    {
        AdAdapter.Instance.OnAnyAdStarted += DisableSounds;
        AdAdapter.Instance.OnAnyAdEnded += EnableSounds;
    }
    private void OnDisable()
    {
        AdAdapter.Instance.OnAnyAdStarted -= DisableSounds;
        AdAdapter.Instance.OnAnyAdEnded -= EnableSounds;
    }

    private void DisableSounds()
    {
        soundsEnabled = false;
    }
    private void EnableSounds()
    {
        soundsEnabled = true;
    }

    public void PlayIdleSound()
    {
        if (soundsEnabled)
        {
            // Both play methods check the flag on each call, so a clip requested during an ad is
            // simply dropped.
            SoundManager.Instance.PlayCustomClip(idleSFX);
        }
    }

    public void PlayRandomizationSound()
    {
        if (soundsEnabled)
        {
            SoundManager.Instance.PlayCustomClip(randomizationSFX);
        }
    }

    public void PlayNewGumSound()
    {
        if (soundsEnabled)
        {
        }
    }
}
