/*
 * Asset mapping each world to its ambient gameplay clip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameplayAmbientMusicDB : ScriptableObject
{
	[Serializable]
	public class SoundSet
	{
		[SerializeField]
		private WorldVisualInfo.Worlds world;

		[SerializeField]
		private AudioClip clip;

		public WorldVisualInfo.Worlds World
		{
			get
			{
				return world;
			}
		}

		public AudioClip Clip
		{
			get
			{
				return clip;
			}
		}
	}

	[SerializeField]
	private List<SoundSet> soundSets;

	public AudioClip GetClip(int worldID)
	{
		// The first matching set wins. Find returns null when no set matches the world, so reading
		// Clip then throws.
		return soundSets.Find(x => (int)x.World == worldID).Clip;
	}
}
