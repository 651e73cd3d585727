/*
 * Stores two integer gift multipliers as Unity asset data; unset serialized fields default to zero
 * and are exposed read-only.
 */
using UnityEngine;
using StoreProducts;
using UnityEngine.Purchasing;

public class EconomyStatsDB : ScriptableObject
{
	[SerializeField] int videoGiftMultiplierPerCoinStat;
	[SerializeField] int freeGiftMultiplierPerCoinStat;
	

	public int VideoGiftMultiplierPerCoinStat { get {return videoGiftMultiplierPerCoinStat; } }
	public int FreeGiftMultiplierPerCoinStat { get {return freeGiftMultiplierPerCoinStat; } }
}
