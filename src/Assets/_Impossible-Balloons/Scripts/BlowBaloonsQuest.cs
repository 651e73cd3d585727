/*
 * Quest to make at least a drawn number of balloons. The target is maxProgress itself, so it lives
 * in the save and the quest data stays empty. Each ended game reports its balloon count when
 * required content was used, otherwise 0. In one-game mode a single game must reach the target;
 * otherwise counts add up across games.
 */
using System;
using UnityEngine;

public class BlowBaloonsQuest : BaseQuestInOneGame<GameplayState>
{
    private const int GRANULATION = 5;

    [Range(0, 100), SerializeField]
    private int minBaloons = 10;
    [Range(0, 100), SerializeField]
    private int maxBaloons = 30;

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
        if (IsUsedRequiredContent() && gameplayState.Balloons > 0)
        {
            ReportProgress(gameplayState.Balloons);
        }
        else
        {
            ReportProgress(0);
        }
    }

    /// <summary>
    /// Replaces the base random choice with an inclusive draw between minBaloons and maxBaloons
    /// (the +1 offsets the exclusive int upper bound), passed through RoundWithGranulation with
    /// step 5.
    /// </summary>
    protected override void SetMaxProgress()
    {
        int baloons = UnityEngine.Random.Range(minBaloons, maxBaloons + 1);
        baloons = baloons.RoundWithGranulation(GRANULATION);
        maxProgress = baloons;
    }
    protected override string GetCustomDescriptionInOneGame(bool inOneGame)
    {
        return string.Format("MAKE AT LEAST <format>{0}</format> BALLOONS", maxProgress);
    }

    /// <summary>
    /// There are no parameters beyond maxProgress, so the data object stays empty and serializes to
    /// an empty string.
    /// </summary>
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
