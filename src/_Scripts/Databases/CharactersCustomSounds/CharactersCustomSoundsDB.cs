/*
 * Asset of per-character sound sets, each holding single clips, clip lists and named idle sounds,
 * with a separate default set kept as a template. Lookup matches CharacterID and returns the first
 * entry, or null when a character has none.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CharactersCustomSoundsDB : ScriptableObject
{
	[System.Serializable]
	public class CharacterSounds
	{
		[System.Serializable]
		public class SoundInfo
		{
			[SerializeField]
			private AudioClip clip;

			/// <summary>
			/// Field initializers give new entries "defaultName" and full volume; the constructor
			/// overrides only the name.
			/// </summary>
			[SerializeField]
			private string eventName = "defaultName";

			[SerializeField]
			private float volume = 1f;

			public SoundInfo(string name)
			{
				eventName = name;
			}

			public string EventName
			{
				get
				{
					return eventName;
				}
			}

			public AudioClip Clip
			{
				get
				{
					return clip;
				}
			}

			public float Volume
			{
				get
				{
					return volume;
				}
				set
				{
					volume = value;
				}
			}
		}

		[SerializeField]
		private CharacterVisualInfo.Characters characterID;

		[SerializeField]
		private AudioClip shopSelectClip;

		[SerializeField]
		private AudioClip munchingClip;

		[SerializeField]
		private List<AudioClip> gumBreakClip;

		[SerializeField]
		private List<AudioClip> balloonBlowingClip;

		[SerializeField]
		private List<SoundInfo> gameplayIdleSounds;

		[SerializeField]
		private List<SoundInfo> menuIdleSounds;

		/// <summary>
		/// Copies the single clips from defaultSet and copies its clip lists into new lists, so
		/// editing one character's lists leaves the default unchanged; the clips themselves are
		/// shared. Idle sound lists start empty, and a null defaultSet throws.
		/// </summary>
		public CharacterSounds(CharacterVisualInfo.Characters id, CharacterSounds defaultSet)
		{
			characterID = id;
			shopSelectClip = defaultSet.shopSelectClip;
			munchingClip = defaultSet.munchingClip;
			gumBreakClip = new List<AudioClip>(defaultSet.gumBreakClip);
			balloonBlowingClip = new List<AudioClip>(defaultSet.balloonBlowingClip);
			gameplayIdleSounds = new List<SoundInfo>();
			menuIdleSounds = new List<SoundInfo>();
		}

		public int CharacterID
		{
			get
			{
				return (int)characterID;
			}
		}

		public AudioClip ShopSelectClip
		{
			get
			{
				return shopSelectClip;
			}
		}

		public AudioClip MunchingClip
		{
			get
			{
				return munchingClip;
			}
		}

		public List<AudioClip> GumBreakClip
		{
			get
			{
				return gumBreakClip;
			}
		}

		public List<AudioClip> BalloonBlowingClip
		{
			get
			{
				return balloonBlowingClip;
			}
		}

		public List<SoundInfo> GameplayIdleSounds
		{
			get
			{
				return gameplayIdleSounds;
			}
			set
			{
				gameplayIdleSounds = value;
			}
		}

		public List<SoundInfo> MenuIdleSounds
		{
			get
			{
				return menuIdleSounds;
			}
			set
			{
				menuIdleSounds = value;
			}
		}
	}

	[SerializeField]
	private List<CharacterSounds> charactersSounds;

	/// <summary>
	/// Held apart from charactersSounds, so GetCustomSoundsByCharacterID never returns it.
	/// </summary>
	[Header("Default")]
	[SerializeField]
	private CharacterSounds defaultSet;

	public List<CharacterSounds> CharactersSounds
	{
		get
		{
			return charactersSounds;
		}
	}

	public CharacterSounds GetCustomSoundsByCharacterID(int characterID)
	{
		return charactersSounds.Where(x => x.CharacterID == characterID).FirstOrDefault();
	}
}
