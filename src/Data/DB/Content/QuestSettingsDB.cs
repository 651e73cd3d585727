/*
 * Holds a single quest setting, the reward per coin stat, which is tunable in the inspector and
 * defaults to 10.
 */
using UnityEngine;

public class QuestSettingsDB : ScriptableObject
{
	[SerializeField] private int RewardPerCoinStat_p = 10;

	public int RewardPerCoinStat { get { return RewardPerCoinStat_p; } }
}
