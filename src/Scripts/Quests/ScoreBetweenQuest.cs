/*
 * Quest met by a run whose score falls in an inclusive range. The bounds are fixed percentages of
 * the cloud high score, scaled by the gum factor. Analyze, inherited, listens to gameplay end only
 * while the quest runs, and the bounds round-trip as "from;to".
 */
using UnityEngine;

public class ScoreBetweenQuest : BaseQuestInRow<GameplayState>
{
    private const int GRANULATION = 10;
    private const int MIN_SCORE = 10;

    [Range(0, 100)]
    [SerializeField] private int fromScorePercentage = 30;
    [Range(0, 100)]
    [SerializeField] private int toScorePercentage = 40;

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
        // Both bounds are inclusive and required content must be used.
        return IsUsedRequiredContent() && gameplayState.Score >= questData.fromScore && gameplayState.Score <= questData.toScore;
    }

    protected override string GetCustomDescriptionInRow()
    {
        // Unlike ScoreAtLeastQuest, the text ignores row mode and never adds a count.
        return string.Format("SCORE BETWEEN <format>{0}</format> AND <format>{1}</format>", questData.fromScore, questData.toScore);
    }

    protected override void GenerateQuest()
    {
        float gumPointsFactor = QuestHelpers.GetGumPointsFactor(IsRequiredGum(), GetRequiredGum());

        float highScoreRequired = StoredData.CloudData.HighScore * gumPointsFactor;
        // Example: high score 1000 with factor 1 and 30/40 percent gives 300 and 400 before
        // rounding to steps of 10.
        int fromScore = (int)(highScoreRequired * (fromScorePercentage / 100f));
        int toScore = (int)(highScoreRequired * (toScorePercentage / 100f));
        fromScore = fromScore.RoundWithGranulation(GRANULATION);
        toScore = toScore.RoundWithGranulation(GRANULATION);

        // Only the lower bound gets the floor of 10.
        fromScore = Mathf.Clamp(fromScore, MIN_SCORE, int.MaxValue);

        // Keeps the range non-empty: a high score of 0 gives from 10 and to 0, so to becomes 20.
        if (toScore <= fromScore)
        {
            toScore = fromScore + GRANULATION;
        }

        questData = new QuestData(fromScore, toScore);
    }

    protected override IQuestData GetQuestData()
    {
        return questData;
    }

    private class QuestData : IQuestData
    {
        public int fromScore { get; private set; }
        public int toScore { get; private set; }

        private QuestData() { }

        public QuestData(int fromScore, int toScore)
        {
            this.fromScore = fromScore;
            this.toScore = toScore;
        }

        public static QuestData GetEmpty()
        {
            return new QuestData();
        }

        string IQuestData.GetDataAsString()
        {
            return string.Format("{0};{1}", fromScore, toScore);
        }

        void IQuestData.SetDataFromString(string dataAsString)
        {
            // Expects the "from;to" form written by GetDataAsString.
            string[] data = dataAsString.Split(';');
            fromScore = int.Parse(data[0]);
            toScore = int.Parse(data[1]);
        }
    }
}
