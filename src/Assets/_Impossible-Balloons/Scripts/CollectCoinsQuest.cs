/*
 * Quest to collect a drawn number of coins, in one game or across games. Each ended game's coins
 * count only when the required content was in use. The target, stored as maxProgress, scales a
 * random base by a coin multiplier, and the quest data is empty.
 */
using System;
using UnityEngine;

public class CollectCoinsQuest : BaseQuestInOneGame<GameplayState>
{
    [Range(0, 100), SerializeField]
    private int minCoins = 10;
    [Range(0, 100), SerializeField]
    private int maxCoins = 20;
    [SerializeField]
    private int granulation = 5;

    private QuestData questData = QuestData.GetEmpty();

    protected override void CustomStartQuest()
    {
        QuestGameObserver.OnGameplayEnded += Analyze;
    }
    protected override void CustomEndQuest()
    {
        QuestGameObserver.OnGameplayEnded -= Analyze;
    }

    private void Analyze(GameplayState gameplayState)
    {
        if (IsUsedRequiredContent() && gameplayState.Coins > 0)
        {
            ReportProgress(gameplayState.Coins);
        }
        else
        {
            ReportProgress(0);
        }
    }

    /// <summary>
    /// The multiplier is the required gum's Coins stat when a gum is required, otherwise the best
    /// multiplier among bought gums. This is why StartQuest chooses requirements before
    /// SetMaxProgress. For example, a base of 13 with multiplier 2 gives 26, which then passes
    /// through RoundWithGranulation with the granulation field.
    /// </summary>
    protected override void SetMaxProgress()
    {
        int coins = UnityEngine.Random.Range(minCoins, maxCoins + 1);

        int multiplier = IsRequiredGum() ? DBs.GumStatsDB.GetInfoByGumID(GetRequiredGum()).Coins : StoredDataHelper.GetBestCoinMultiplierInBoughtGums();
        coins *= multiplier;

        coins = coins.RoundWithGranulation(granulation);
        maxProgress = coins;
    }
    protected override string GetCustomDescriptionInOneGame(bool inOneGame)
    {
        return string.Format("COLLECT <format>{0}</format> COINS", maxProgress);
    }

    protected override void GenerateQuest()
    {
        questData = QuestData.GetEmpty();
    }
    protected override IQuestData GetQuestData()
    {
        return questData;
    }

    private class QuestData : IQuestData
    {
        private QuestData()
        {
        }

        public static QuestData GetEmpty()
        {
            return new QuestData();
        }

        string IQuestData.GetDataAsString()
        {
            return string.Empty;
        }
        void IQuestData.SetDataFromString(string dataAsString)
        {
        }
    }
}
