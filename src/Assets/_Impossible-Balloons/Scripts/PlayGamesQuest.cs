/*
 * Quest to play maxProgress games. It derives from BaseQuest directly, so each ended game adds 1
 * when required content was used and 0 otherwise, and progress builds up in the save across
 * sessions. The goal is the base random choice from possibleMaxProgresses, and the quest data is
 * empty.
 */
using UnityEngine;

public class PlayGamesQuest : BaseQuest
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
        if (IsUsedRequiredContent())
        {
            ReportProgress(1);
        }
        else
        {
            ReportProgress(0);
        }
    }

    /// <summary>
    /// For a new quest, maxProgress is set before the description is read; for a resumed quest, it
    /// is restored from the save.
    /// </summary>
    protected override string GetCustomDescription()
    {
        return string.Format("PLAY <format>{0}</format> GAMES", maxProgress);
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
