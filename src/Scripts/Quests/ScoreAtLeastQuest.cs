/*
 * Quest met by a run scoring at least a target. The target is a random percentage of the cloud
 * high score, scaled by the gum factor. Analyze, inherited, is hooked to gameplay-end events
 * between quest start and end. The target is stored in QuestData and round-trips as a plain
 * integer string.
 */
using UnityEngine;

public class ScoreAtLeastQuest : BaseQuestInRow<GameplayState>
{
    private const int GRANULATION = 10;
    private const int MIN_SCORE = 10;

    [Range(0, 100)]
    [SerializeField] private int minScorePercentage = 70;
    [Range(0, 100)]
    [SerializeField] private int maxScorePercentage = 90;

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
        // Fails unless the required content was used, whatever the score.
        return IsUsedRequiredContent() && (gameplayState.Score >= questData.highScoreRequired);
    }

    protected override string GetCustomDescriptionInRow()
    {
        string descriptionFormatted = string.Format("SCORE AT LEAST <format>{0}</format>", questData.highScoreRequired);
        // Outside a row the count of times, maxProgress, is added to the description.
        return inRow ? descriptionFormatted : GetDescriptonWithTimes(descriptionFormatted, maxProgress);
    }

    protected override void GenerateQuest()
    {
        // Random.Range with ints excludes the maximum, hence the +1: 70 to 90 inclusive, giving
        // 0.70 to 0.90.
        float tempPercentage = Random.Range(minScorePercentage, maxScorePercentage + 1) / 100f;

        float gumPointsFactor = QuestHelpers.GetGumPointsFactor(IsRequiredGum(), GetRequiredGum());
        // Example: high score 500 at 0.8 with factor 1 gives 400 before rounding to steps of 10; a
        // high score of 0 ends at the floor of 10.
        int roundedHighScoreRequired = (int)(StoredData.CloudData.HighScore * tempPercentage * gumPointsFactor);
        roundedHighScoreRequired = roundedHighScoreRequired.RoundWithGranulation(GRANULATION);
        roundedHighScoreRequired = Mathf.Clamp(roundedHighScoreRequired, MIN_SCORE, int.MaxValue);

        questData = new QuestData(roundedHighScoreRequired);
    }

    protected override IQuestData GetQuestData()
    {
        return questData;
    }

    private class QuestData : IQuestData
    {
        public int highScoreRequired { get; private set; }

        private QuestData() { }

        public QuestData(int highScoreRequired)
        {
            this.highScoreRequired = highScoreRequired;
        }

        public static QuestData GetEmpty()
        {
            return new QuestData();
        }

        string IQuestData.GetDataAsString()
        {
            return $"{highScoreRequired}";
        }

        void IQuestData.SetDataFromString(string dataAsString)
        {
            highScoreRequired = int.Parse(dataAsString);
        }
    }
}
