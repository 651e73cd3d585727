/*
 * Asset of per-character placement offsets found by matching character ID, plus a helper that
 * turns an ID into its enum name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CharacterVisualsDB : ScriptableObject
{
	[SerializeField]
	private List<CharacterVisualInfo> characterVisualInfos;

	public List<CharacterVisualInfo> CharacterVisualInfos
	{
		get
		{
			return characterVisualInfos;
		}
	}

	public CharacterVisualInfo GetInfoByCharacterID(int characterID)
	{
		// Linear search: the first entry with the ID wins, and a missing ID returns null.
		return characterVisualInfos.Where(x => x.CharacterID == characterID).FirstOrDefault();
	}
}

[System.Serializable]
public class CharacterVisualInfo
{
	/// <summary>
	/// Unity stores these as their integer values, so renumbering a member remaps saved assets.
	/// Renaming a member changes the name GetCharacterResourcesName returns.
	/// </summary>
	public enum Characters
	{
		Guy = 0,
		Granny = 1,
		Hipster = 2,
		Paker = 3,
		Fatty = 4,
		Chick = 5,
		PinUpWhiteGirl = 6,
		PinUpBrownGirl = 7,
		PinUpCoolGuy = 8,
		Chef = 9,
		Waitress = 10,
		Barman = 11,
		Nerd = 12,
		Cheerleader = 13,
		Teacher = 14,
		Sumo = 15,
		Runner = 16,
		Boxer = 17,
		Reindeer = 18,
		Santa = 19,
		Elf = 20,
		Lifeguard = 21,
		Surfer = 22,
		Shark = 23
	}

	[SerializeField]
	private Characters characterID;

	[SerializeField]
	private Vector3 characterOffset;

	[SerializeField]
	private Vector3 characterShopOffset;

	[SerializeField]
	private Vector3 characterOfferOffset;

	public int CharacterID
	{
		get
		{
			return (int)characterID;
		}
	}

	public Vector3 CharacterOffset
	{
		get
		{
			return characterOffset;
		}
	}

	/// <summary>
	/// The Vector3 field converts implicitly to Vector2, dropping z.
	/// </summary>
	public Vector2 CharacterShopOffset
	{
		get
		{
			return characterShopOffset;
		}
	}

	public Vector2 CharacterOfferOffset
	{
		get
		{
			return characterOfferOffset;
		}
	}

	/// <summary>
	/// An id of 4 returns "Fatty". An id of 99 is not defined, so the thrown exception is caught,
	/// an error is logged and "Boxer" is returned.
	/// </summary>
	public static string GetCharacterResourcesName(int id)
	{
		try
		{
			Characters character = (Characters)id;
			if (!Enum.IsDefined(typeof(Characters), character)) throw new ArgumentOutOfRangeException("id");
			return character.ToString();
		}
		catch (Exception )
		{
			Debug.LogError("Characters in not available!");
			return "Boxer";
		}
	}
}
