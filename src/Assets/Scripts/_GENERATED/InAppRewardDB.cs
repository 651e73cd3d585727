/*
 * Holds coin amounts for small, medium and big packs as asset data behind getter-only properties.
 */
using UnityEngine;
using StoreProducts;
using UnityEngine.Purchasing;

public class InAppRewardDB : ScriptableObject
{
	/// <summary>
	/// Initializers such as 500 are only defaults; serialized asset values replace them.
	/// </summary>
	[SerializeField] int SmallCoinsPackCoins_p = 500;
	[SerializeField] int MediumCoinsPackCoins_p = 1500;
	[SerializeField] int BigCoinsPackCoins_p = 5000;
	

	public int SmallCoinsPackCoins { get {return SmallCoinsPackCoins_p; } }
	public int MediumCoinsPackCoins { get {return MediumCoinsPackCoins_p; } }
	public int BigCoinsPackCoins { get {return BigCoinsPackCoins_p; } }
}
