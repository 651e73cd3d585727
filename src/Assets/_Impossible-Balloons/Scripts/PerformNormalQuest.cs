/*
 * Quest to make at least maxProgress balloons that are not perfect, in one game or across games.
 * After each game it counts the mini gameplay states whose IsNormalOnly returns true. It reports
 * that count when required content was used, otherwise 0. maxProgress comes from the base random
 * choice, and the quest data is empty.
 */
using System.Linq;
using UnityEngine;

public class PerformNormalQuest : BaseQuestInOneGame<GameplayState>
{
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
        // Adds 1 per matching state. An empty list gives 0, which leads to reporting 0.
        int normal = gameplayState.MiniGameplayStates.Sum(x => x.IsNormalOnly() ? 1 : 0);

        if (IsUsedRequiredContent() && normal > 0)
        {
            ReportProgress(normal);
        }
        else
        {
            ReportProgress(0);
        }
    }

    protected override string GetCustomDescriptionInOneGame(bool inOneGame)
    {
        return string.Format("MAKE AT LEAST <format>{0}</format> NON-PERFECT BALLOONS", maxProgress);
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
