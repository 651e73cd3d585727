/*
 * Asset holding per-character stat entries and one configured character ID; entries are fetched by
 * list index rather than by matching CharacterID.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterStatsDB : ScriptableObject
{
	[SerializeField]
	private List<CharacterStatsInfo> characterStatsInfos;

	[SerializeField]
	private int likeCharacterID;

	public List<CharacterStatsInfo> CharacterStatsInfos
	{
		get
		{
			return characterStatsInfos;
		}
	}

	public int LikeCharacterID
	{
		get
		{
			return likeCharacterID;
		}
	}

	public CharacterStatsInfo GetInfoByCharacterID(int characterID)
	{
		// The list order must match the index that StoredDataHelper.GetCharacterIndex gives for
		// each ID.
		return characterStatsInfos[StoredDataHelper.GetCharacterIndex(characterID)];
	}
}

[System.Serializable]
public class CharacterStatsInfo
{
	[SerializeField]
	private int characterID;

	public int CharacterID
	{
		get
		{
			return characterID;
		}
	}
}
