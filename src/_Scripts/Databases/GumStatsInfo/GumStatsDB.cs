/*
 * Asset of per-gum stat entries, each holding five stats on a 1 to 10 scale, fetched by list
 * index.
 */
using System.Collections.Generic;
using UnityEngine;

public class GumStatsDB : ScriptableObject
{
	[SerializeField]
	private List<GumStatsInfo> gumStatsInfos;

	public List<GumStatsInfo> GumStatsInfos
	{
		get
		{
			return gumStatsInfos;
		}
	}

	public GumStatsInfo GetInfoByGumID(int gumID)
	{
		// The list order must line up with the index that StoredDataHelper.GetGumIndex gives for
		// each gum ID.
		return gumStatsInfos[StoredDataHelper.GetGumIndex(gumID)];
	}
}

[System.Serializable]
public class GumStatsInfo
{
	[SerializeField]
	private int gumID;

	/// <summary>
	/// Range bounds the inspector value to 1..10, and the field initializers default every stat to
	/// 1.
	/// </summary>
	[SerializeField]
	[Range(1f, 10f)]
	private int points = 1;

	[SerializeField]
	[Range(1f, 10f)]
	private int coins = 1;

	[SerializeField]
	[Range(1f, 10f)]
	private int speed = 1;

	[SerializeField]
	[Range(1f, 10f)]
	private int range = 1;

	[SerializeField]
	[Range(1f, 10f)]
	private int perfect = 1;

	public GumStatsInfo(int gumID, int points, int coins, int speed, int range, int perfect)
	{
		this.gumID = gumID;
		this.points = points;
		this.coins = coins;
		this.speed = speed;
		this.range = range;
		this.perfect = perfect;
		// Values are stored before the check and kept even when out of range. The too-big check
		// runs first, so points 12 with coins 0 logs only the too-big error.
		if (points > 10 || coins > 10 || speed > 10 || range > 10 || perfect > 10)
		{
			Debug.LogError("Gum Stats Values are too big!");
		}
		else if (points < 1 || coins < 1 || speed < 1 || range < 1 || perfect < 1)
		{
			Debug.LogError("Gum Stats Values are too small!");
		}
	}

	public int GumID
	{
		get
		{
			return gumID;
		}
	}

	public int Points
	{
		get
		{
			return points;
		}
	}

	public int Coins
	{
		get
		{
			return coins;
		}
	}

	public int Speed
	{
		get
		{
			return speed;
		}
	}

	public int Range
	{
		get
		{
			return range;
		}
	}

	public int Perfect
	{
		get
		{
			return perfect;
		}
	}
}
