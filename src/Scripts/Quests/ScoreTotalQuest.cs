/*
 * Quest counting points over many runs toward a total target. The target lives in maxProgress,
 * drawn by SetMaxProgress, so QuestData holds nothing and serializes to an empty string.
 */
using UnityEngine;

public class ScoreTotalQuest : BaseQuest
{
    private const int GRANULATION = 10;

    [Range(0, 100)]
    [SerializeField] private int minScore = 50;
    [Range(0, 100)]
    [SerializeField] private int maxScore = 100;

    private QuestData questData = QuestData.GetEmpty();

    protected override void CustomStartQuest()
    {
        QuestGameObserver.OnGameplayEnded += Analyze;
    }

    protected override void CustomEndQuest()
    {
        QuestGameObserver.OnGameplayEnded -= Analyze;
    }

    /// <summary>
    /// Each finished run passes its score to ReportProgress, or 0 if required content was unused or
    /// the score is not positive.
    /// </summary>
    private void Analyze(GameplayState gameplayState)
    {
        if (IsUsedRequiredContent() && gameplayState.Score > 0)
        {
            ReportProgress(gameplayState.Score);
        }
        else
        {
            ReportProgress(0);
        }
    }

    protected override void SetMaxProgress()
    {
        // Inclusive draw of a base score, since the int Random.Range excludes its maximum.
        int tempScore = Random.Range(minScore, maxScore + 1);
        // Multiplier is the required gum's points, or the best among bought gums. Example: 60
        // times 3 gives 180, then rounded to steps of 10.
        int pointsMultiplier = IsRequiredGum() ? DBs.GumStatsDB.GetInfoByGumID(GetRequiredGum()).Points : StoredDataHelper.GetBestPointsMultiplierInBoughtGums();
        int tempPointsToEarn = tempScore * pointsMultiplier;
        tempPointsToEarn = tempPointsToEarn.RoundWithGranulation(GRANULATION);
        maxProgress = tempPointsToEarn;
    }

    protected override string GetCustomDescription()
    {
        return string.Format("SCORE <format>{0}</format> POINTS IN TOTAL", maxProgress);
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
        private QuestData() { }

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
