/*
 * Quest met by a run scoring exactly a target set at a fixed percentage of the cloud high score
 * scaled by the gum factor. Analyze, inherited, listens to gameplay end while the quest runs; the
 * target round-trips as an integer string.
 */
using UnityEngine;

public class ScoreExactlyQuest : BaseQuestInRow<GameplayState>
{
    private const int GRANULATION = 10;
    private const int MIN_SCORE = 10;

    [Range(0, 100)]
    [SerializeField] private int scorePercentage = 50;

    /// <summary>
    /// Holds 0 until GenerateQuest or restored data fills it.
    /// </summary>
    private QuestData questData = QuestData.GetEmpty();

    protected override void CustomStartQuest()
    {
        QuestGameObserver.OnGameplayEnded += Analyze;
    }

    protected override void CustomEndQuest()
    {
        QuestGameObserver.OnGameplayEnded -= Analyze;
    }

    protected override bool AreConditionsFulfilled(GameplayState gameplayState)
    {
        // Exact equality: one point over or under fails.
        return IsUsedRequiredContent() && gameplayState.Score == questData.score;
    }

    protected override string GetCustomDescriptionInRow()
    {
        return string.Format("SCORE EXACTLY <format>{0}</format>", questData.score);
    }

    protected override void GenerateQuest()
    {

        float gumPointsFactor = QuestHelpers.GetGumPointsFactor(IsRequiredGum(), GetRequiredGum());
        float highScoreRequired = StoredData.CloudData.HighScore * gumPointsFactor;
        // Example: high score 1000, factor 1 and 50 percent give 500 before rounding to steps of
        // 10; the result is floored at 10.
        int score = (int)(highScoreRequired * (scorePercentage / 100f));
        score = score.RoundWithGranulation(GRANULATION);
        score = Mathf.Clamp(score, MIN_SCORE, int.MaxValue);
        questData = new QuestData(score);
    }

    protected override IQuestData GetQuestData()
    {
        return questData;
    }

    private class QuestData : IQuestData
    {
        public int score { get; private set; }

        private QuestData() { }

        public QuestData(int score)
        {
            this.score = score;
        }

        public static QuestData GetEmpty()
        {
            return new QuestData();
        }

        string IQuestData.GetDataAsString()
        {
            return $"{score}";
        }

        void IQuestData.SetDataFromString(string dataAsString)
        {
            // Throws on text that is not an integer, as int.Parse does.
            score = int.Parse(dataAsString);
        }
    }
}
