/*
 * An asset holding per-world stats, looked up by world ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WorldStatsDB : ScriptableObject
{
	public List<WorldStatsInfo> WorldStatsInfos => worldStatsInfos;

	[SerializeField] private List<WorldStatsInfo> worldStatsInfos;

	public int GetRequiredLevel(int worldID)
	{
		// List.Find returns null for an unknown ID, so this line then throws.
		return GetStatsByWorldID(worldID).RequiredLevel;
	}

	private WorldStatsInfo GetStatsByWorldID(int worldID)
    {
		return worldStatsInfos.Find(info => info.WorldID == worldID);
	}
}
