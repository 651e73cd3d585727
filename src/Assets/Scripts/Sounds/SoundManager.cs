/*
 * Scene-wide sound front end: a singleton that starts looping menu music on Start and turns game
 * events into calls on one SoundPlayer, keyed by sound type. Plain cues let the player pick a clip
 * from the sounds asset. Character cues first look up the character's custom sounds by ID and play
 * a concrete clip, and nothing plays when the ID has no entry. Each Stop method stops whatever its
 * type's group is playing.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class SoundManager : Singleton<SoundManager>
{
    [SerializeField]
    private SoundPlayer player;

    SoundType moveSoundType = SoundType.ButtonClick;

    #region Initialization methods

    void Start()
    {
        // AUDIO
        PlayMusicMenu();
    }

    #endregion

    #region Audio Methods

    /// <summary>
    /// Random clip of the type, no loop, no delay.
    /// </summary>
    public void PlaySound(SoundType soundType)
    {
        player.PlaySound(soundType);
    }

    // Gameplay music
    public void StopGameplayMusic()
    {
        player.StopSound(SoundType.GameplayBG);
    }

    // Menu music
    public void PlayMusicMenu()
    {
        // Looping overload; the clip is still picked at random from the MusicMenu set.
        player.PlaySound(SoundType.MusicMenu, loop: true);
    }

    // Menu idle sounds
    public void PlayIdleMenuSound(int characterID, string soundEventName)
    {
        CharactersCustomSoundsDB.CharacterSounds characterCustomSounds = DBs.CharacterSoundsDB.GetCustomSoundsByCharacterID(characterID);
        // Characters with no custom sounds entry are skipped without a log.
        if (characterCustomSounds != null)
        {
            List<CharactersCustomSoundsDB.CharacterSounds.SoundInfo> sounds = characterCustomSounds.MenuIdleSounds;
            PlayCustomCharacterSound(SoundType.MenuIdleSound, sounds, soundEventName, characterID);
        }
    }

    // Gameplay idle sounds
    public void PlayIdleGameplaySound(int characterID, string soundEventName)
    {
        CharactersCustomSoundsDB.CharacterSounds characterCustomSounds = DBs.CharacterSoundsDB.GetCustomSoundsByCharacterID(characterID);
        if (characterCustomSounds != null)
        {
            // Gameplay idle sounds use their own group, separate from menu idle ones;
            // StopIdleCharacterSounds stops both.
            List<CharactersCustomSoundsDB.CharacterSounds.SoundInfo> sounds = characterCustomSounds.GameplayIdleSounds;
            PlayCustomCharacterSound(SoundType.GameplayIdleSound, sounds, soundEventName, characterID);
        }
    }

    private void PlayCustomCharacterSound(SoundType soundType, List<CharactersCustomSoundsDB.CharacterSounds.SoundInfo> sounds, string soundEventName, int characterID)
    {
        // Takes the first entry whose event name matches exactly (ordinal, case-sensitive), plays
        // its clip at the entry's volume without looping, and logs an error if none matches.
        CharactersCustomSoundsDB.CharacterSounds.SoundInfo sound = sounds.FirstOrDefault(x => x.EventName.Equals(soundEventName));
        if (sound != null)
            player.PlaySound(soundType, sound.Clip, false, sound.Volume);
        else
            Debug.LogError("EventName: " + soundEventName + " not exist in character " + characterID + " sounds list " + soundType.ToString() + " ");
    }

    public void StopIdleCharacterSounds()
    {
        player.StopSound(SoundType.MenuIdleSound);
        player.StopSound(SoundType.GameplayIdleSound);
    }

    public void StopMenuMusic()
    {
        player.StopSound(SoundType.MusicMenu);
    }

    public void PlayGameplayBG()
    {
        // The ambient clip is chosen by the currently selected world, not from the sounds asset.
        AudioClip clip = DBs.GameplayAmbientMusicDB.GetClip(DeviceData.SelectedWorld);
        player.PlaySound(SoundType.GameplayBG, clip, loop: true);
    }

    public void PlayButtonClick()
    {
        player.PlaySound(SoundType.ButtonClick);
    }

    public void PlayHighScore()
    {
        player.PlaySound(SoundType.HighScore);
    }

    public void PlayBalloonBlowing(int characterID)
    {
        CharactersCustomSoundsDB.CharacterSounds characterCustomSounds = DBs.CharacterSoundsDB.GetCustomSoundsByCharacterID(characterID);
        if (characterCustomSounds != null)
        {
            List<AudioClip> sounds = characterCustomSounds.BalloonBlowingClip;
            // Null when the character has no blowing clips; the null clip is still passed on.
            AudioClip clip = GetRandomClipOrNull(sounds);
            player.PlaySound(SoundType.BalloonBlowing, clip);
        }
    }

    public void StopBalloonBlowing()
    {
        player.StopSound(SoundType.BalloonBlowing);
    }

    public void PlayBalloonBreak(int characterID)
    {
        CharactersCustomSoundsDB.CharacterSounds characterCustomSounds = DBs.CharacterSoundsDB.GetCustomSoundsByCharacterID(characterID);
        if (characterCustomSounds != null)
        {
            List<AudioClip> sounds = characterCustomSounds.GumBreakClip;
            AudioClip clip = GetRandomClipOrNull(sounds);
            player.PlaySound(SoundType.BalloonBreak, clip);
        }
    }

    private AudioClip GetRandomClipOrNull(List<AudioClip> clips)
    {
        // Null for a null or empty list, so RandomElement only ever sees at least one clip.
        return clips != null && clips.Count > 0 ? clips.RandomElement() : null;
    }

    public void PlayBalloonNormalAccept()
    {
        player.PlaySound(SoundType.BalloonNormalAccept);
    }

    public void PlayBalloonPerfectAccept(int combo)
    {
        // The normal accept plays first, so a perfect accept layers three sounds.
        PlayBalloonNormalAccept();
        // Combo 3 picks index 2; an index past the end is clamped to the last clip, and combo 0
        // gives -1, which the player reads as a random pick.
        player.PlaySound(SoundType.BalloonPerfectAccept, combo - 1); // variation is index, so -1
        player.PlaySound(SoundType.BalloonPerfectTrumpet, combo - 1);
    }

    public void PlayPopupDisplay()
    {
        player.PlaySound(SoundType.PopupDisplay);
    }

    public void PlayCoinEarned(float delay = 0)
    {
        // A non-zero delay defers the start; 0 plays at once.
        player.PlaySound(SoundType.CoinEarned, delay);
    }

    public void PlayGameStarted()
    {
        player.PlaySound(SoundType.GameStarted);
    }

    public void PlayNewQuest()
    {
        player.PlaySound(SoundType.NewQuest);
    }

    public void PlayQuestCompleted()
    {
        player.PlaySound(SoundType.QuestComplete);
    }

    public void PlayNewCharacterSounds()
    {
        player.PlaySound(SoundType.NewCharacter);
    }

    public void PlayTabClick()
    {
        player.PlaySound(SoundType.TabClick);
    }

    public void PlayScroll()
    {
        player.PlaySound(SoundType.Scroll);
    }

    public void PlayCharacterSelectCustom(int characterID)
    {
        CharactersCustomSoundsDB.CharacterSounds characterCustomSounds = DBs.CharacterSoundsDB.GetCustomSoundsByCharacterID(characterID);
        if (characterCustomSounds != null)
            player.PlaySound(SoundType.CharacterSelectCustom, characterCustomSounds.ShopSelectClip);
    }

    public void PlayCustomClip(AudioClip clip)
    {
        // Plays any caller-supplied clip through the OtherSounds group at volume 1, which becomes
        // that group's stored volume.
        player.PlaySound(SoundType.OtherSounds, clip);
    }

    public void PlayCharacterBought()
    {
        player.PlaySound(SoundType.CharacterBought);
    }

    public void PlayMunching(int characterID)
    {
        CharactersCustomSoundsDB.CharacterSounds characterCustomSounds = DBs.CharacterSoundsDB.GetCustomSoundsByCharacterID(characterID);

        if (characterCustomSounds != null)
            player.PlaySound(SoundType.Munching, characterCustomSounds.MunchingClip, loop: true);
    }

    public void StopMunching()
    {
        player.StopSound(SoundType.Munching);
    }

    public void PlayResultsPopupAnim1()
    {
        player.PlaySound(SoundType.ResultAnim1);
    }

    public void StopResultsPopupAnim1()
    {
        player.StopSound(SoundType.ResultAnim1);
    }

    public void PlayResultsPopupAnim2()
    {
        player.PlaySound(SoundType.ResultAnim2);
    }

    public void PlayResultsPopupAnim3()
    {
        player.PlaySound(SoundType.ResultAnim3);
    }

    #endregion
}
