/*
 * Quest won by ending a game with exactly the generated balloon count while using any required
 * content. The target is drawn between minBaloons and maxBaloons and saved as the quest data
 * string; maxProgress comes from the base random choice. A matching game reports 1 and any other
 * game reports 0, both through the one-game or accumulating path of BaseQuestInOneGame.
 */
using System;
using UnityEngine;

public class BlowBaloonsExactlyQuest : BaseQuestInOneGame<GameplayState>
{
    private const int GRANULATION = 5;

    [Range(0, 100), SerializeField]
    private int minBaloons = 5;
    [Range(0, 100), SerializeField]
    private int maxBaloons = 15;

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
    /// With inOneGame and maxProgress 1, a match completes the quest. With maxProgress 3 in that
    /// mode, a match sets progress to 1 and then resets it to 0, so matches only build up when
    /// inOneGame is off.
    /// </summary>
    private void Analyze(GameplayState gameplayState)
    {
        if (IsUsedRequiredContent() && gameplayState.Balloons == questData.baloons)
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
        return string.Format("MAKE EXACTLY <format>{0}</format> BALLOONS", questData.baloons);
    }

    protected override void GenerateQuest()
    {
        // Random.Range with ints excludes the upper bound, hence the +1. With 5..15, the draw can
        // be 15 before it passes through RoundWithGranulation with step 5.
        int baloons = UnityEngine.Random.Range(minBaloons, maxBaloons + 1);
        baloons = baloons.RoundWithGranulation(GRANULATION);
        questData = new QuestData(baloons);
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
        public QuestData(int baloons)
        {
            this.baloons = baloons;
        }

        public int baloons { get; private set; }

        public static QuestData GetEmpty()
        {
            return new QuestData();
        }

        /// <summary>
        /// The saved form is just the target as decimal text.
        /// </summary>
        string IQuestData.GetDataAsString()
        {
            return string.Format("{0}", baloons);
        }
        void IQuestData.SetDataFromString(string dataAsString)
        {
            // Restoring a saved quest replaces the target. int.Parse throws if the saved string is
            // not a decimal integer.
            baloons = int.Parse(dataAsString);
        }
    }
}
