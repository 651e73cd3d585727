/*
 * Plays character sounds through SoundManager, using the ID from the given provider. Idle menu and
 * idle gameplay Spine tracks get event handlers that play a sound named after each animation
 * event, and blow or fail stops the idle sounds. The enable flag gates only newly started munching
 * and idle sounds; the stop calls always run.
 */
using Spine;
using UnityEngine;
using AnimationState = Spine.AnimationState;

public class CharacterSounds
{
	private CharacterIDProvider idProvider;
	
    /// <summary>
    /// Checked each time a sound would start, so Disable silences events from tracks subscribed
    /// earlier.
    /// </summary>
    private bool enable = true;
	
    public CharacterSounds(CharacterIDProvider idProvider)
	{
		this.idProvider = idProvider;
	}

	public void Disable()
    {
		enable = false;
	}
	
    public void Enable()
    {
		enable = true;
	}

	public void OnIdleMenuStarted(TrackEntry track)
    {
		// Subscribes per track entry. Each Spine event on it then plays the idle sound keyed by
		// the character and the event's name.
		track.Event += OnIdleMenuEvent;
	}

	public void OnIdleGameplayStarted(TrackEntry track) 
	{
		track.Event += OnIdleGameplayEvent;
	}

	public void PlayMunching()
	{
		if (enable)
		{
			Singleton<SoundManager>.Instance.PlayMunching(idProvider.GetCharacterID());
		}
	}

	/// <summary>
	/// Runs even when disabled, so munching started before Disable can still be stopped.
	/// </summary>
	public void StopMunching()
	{
		Singleton<SoundManager>.Instance.StopMunching();
	}

	private void OnIdleMenuEvent(TrackEntry trackEntry, Spine.Event e)
	{
		if (enable)
		{
			Singleton<SoundManager>.Instance.PlayIdleMenuSound(idProvider.GetCharacterID(), e.data.Name);
		}
	}
	
	private void OnIdleGameplayEvent(TrackEntry trackEntry, Spine.Event e)
	{
		if (enable)
		{
			Singleton<SoundManager>.Instance.PlayIdleGameplaySound(idProvider.GetCharacterID(), e.data.Name);
		}
	}

	public void OnBlow(TrackEntry track)
    {
		StopIndleSounds();
	}

	public void OnFail(TrackEntry track)
    {
		StopIndleSounds();
	}

	/// <summary>
	/// Stops all idle character sounds in SoundManager at once, whichever track started them.
	/// </summary>
	private void StopIndleSounds()
    {
		Singleton<SoundManager>.Instance.StopIdleCharacterSounds();	
	}
}
