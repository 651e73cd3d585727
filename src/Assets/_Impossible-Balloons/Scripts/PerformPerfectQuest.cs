/*
 * Quest to make at least maxProgress perfect balloons, in one game or summed across games. Each
 * ended game reports its Perfects count when required content was used and the count is positive,
 * otherwise 0. The target lives in maxProgress from the base random choice, so the quest data is
 * empty.
 */
using UnityEngine;

public class PerformPerfectQuest : BaseQuestInOneGame<GameplayState>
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

    /// <summary>
    /// Reporting 0 instead of returning still moves previous progress to current and notifies the
    /// manager.
    /// </summary>
    private void Analyze(GameplayState gameplayState)
    {
        if (IsUsedRequiredContent() && gameplayState.Perfects > 0)
        {
            ReportProgress(gameplayState.Perfects);
        }
        else
        {
            ReportProgress(0);
        }
    }

    protected override string GetCustomDescriptionInOneGame(bool inOneGame)
    {
        return string.Format("MAKE AT LEAST <format>{0}</format> PERFECT BALLOONS", maxProgress);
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
