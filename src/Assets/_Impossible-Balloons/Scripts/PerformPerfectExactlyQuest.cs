/*
 * Quest won by ending a game with exactly a drawn number of perfect balloons while using required
 * content. A match reports 1 and anything else reports 0. The target is drawn between minPerfects
 * and maxPerfects and saved as a decimal string; maxProgress comes from the base random choice.
 */
using System;
using UnityEngine;

public class PerformPerfectExactlyQuest : BaseQuestInOneGame<GameplayState>
{
    private const int GRANULATION = 1;

    [Range(0, 100), SerializeField]
    private int minPerfects = 3;
    [Range(0, 100), SerializeField]
    private int maxPerfects = 6;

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
        // Having more perfects than the target also fails: a target of 4 with 5 perfects reports
        // 0.
        if (IsUsedRequiredContent() && gameplayState.Perfects == questData.perfects)
        {
            ReportProgress(1);
        }
        else
        {
            ReportProgress(0);
        }
    }

    protected override string GetCustomDescriptionInOneGame(bool inOneGame)
    {
        return string.Format("MAKE EXACTLY <format>{0}</format> PERFECT BALLOONS", questData.perfects);
    }

    protected override void GenerateQuest()
    {
        // Inclusive draw, because the +1 offsets the exclusive int upper bound of Random.Range.
        int perfects = UnityEngine.Random.Range(minPerfects, maxPerfects + 1);
        perfects = perfects.RoundWithGranulation(GRANULATION);
        questData = new QuestData(perfects);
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
        public QuestData(int perfects)
        {
            this.perfects = perfects;
        }

        public int perfects { get; private set; }

        public static QuestData GetEmpty()
        {
            return new QuestData();
        }

        string IQuestData.GetDataAsString()
        {
            return string.Format("{0}", perfects);
        }
        void IQuestData.SetDataFromString(string dataAsString)
        {
            // Restoring a saved quest replaces the target. int.Parse throws on text that is not a
            // decimal integer.
            perfects = int.Parse(dataAsString);
        }
    }
}
