/*
 * Merges two copies of player data into a third facade, field by field, favouring whichever side
 * holds more progress. Counters take the larger value, purchase lists take the union, the
 * free-gift date takes the later one, quest state comes from the first argument and experiments
 * from the second. Coins and Exp are written through the facade setters, so they raise their
 * static change events, and a positive merged high score marks the tutorial done on the device.
 */
using UnityEngine;
using System.Linq;

/// <summary>
/// Resolve the conflicts between data. Seleceta the better one.
/// </summary>
public class PlayerDataConflictResolver {


	
	public static PlayerDataFacade Resolve (PlayerDataFacade older, PlayerDataFacade newer, PlayerDataFacade result) {
		// Each counter keeps the larger side, e.g. older 120 coins and newer 80 gives 120.
		result.GamesPlayed     = Mathf.Max(older.GamesPlayed, newer.GamesPlayed);
		result.TotalScore         = Mathf.Max(older.TotalScore, newer.TotalScore);
		result.Coins           = Mathf.Max(older.Coins, newer.Coins);
		result.Exp             = Mathf.Max(older.Exp, newer.Exp);
		result.HighScore       = Mathf.Max(older.HighScore, newer.HighScore);
		result.CharactersBought = MergeIntLists(older.CharactersBought, newer.CharactersBought);
		result.GumsBought       = MergeIntLists(older.GumsBought, newer.GumsBought);
		result.IAppsBought      = MergeIntLists(older.IAppsBought, newer.IAppsBought);
		// A side that never stored the gift date reads as the current time, so it wins this
		// comparison.
		result.LastTimeFreeGiftCollected       = older.LastTimeFreeGiftCollected > newer.LastTimeFreeGiftCollected ? older.LastTimeFreeGiftCollected:newer.LastTimeFreeGiftCollected;

		if (result.HighScore > 0) {
			DeviceData.CompletedTutorial = true; 		//if player already have highscore bypass tutorial
		}

		//quests stuff
		ResolveQuestUsing(older, result);
		result.ExperimentsRunning                = newer.ExperimentsRunning;
		return result;
	}

	private static void ResolveQuestUsing (PlayerDataFacade selected, PlayerDataFacade result) {
		result.QuestID = selected.QuestID;
		result.QuestCurrentProgress = selected.QuestCurrentProgress;
		result.QuestMaxProgress = selected.QuestMaxProgress;
		result.QuestData = selected.QuestData;
		result.QuestRequiredCharacter = selected.QuestRequiredCharacter;
		result.QuestRequiredGum = selected.QuestRequiredGum;
		result.QuestsBeforeCooldownCount = selected.QuestsBeforeCooldownCount;
		result.QuestsRegenerationTime = selected.QuestsRegenerationTime;
	}

	/// <summary>
	/// Keeps every entry of a, duplicates included, then appends entries of b not yet present:
	/// [1,3] and [3,2] give [1,3,2].
	/// </summary>
	private static PlayerDataList<int> MergeIntLists (PlayerDataList<int> a, PlayerDataList<int> b) {
		PlayerDataList<int> result = new PlayerDataList<int>();
		foreach (var i in a) {
			result.Add(i);
		}
		foreach (var i in b) {
			if (!result.Contains(i)) {
				result.Add(i);
			}
		}

		return result;
	}
}
