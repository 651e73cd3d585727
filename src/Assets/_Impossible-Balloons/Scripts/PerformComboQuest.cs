/*
 * Quest to reach a drawn combo in a number of games. It derives straight from BaseQuest, so each
 * qualifying game adds 1 toward maxProgress, taken from possibleMaxProgresses. A failing game
 * reports 0 without resetting. The combo target is saved as a decimal string.
 */
using UnityEngine;

public class PerformComboQuest : BaseQuest
{
    [Range(0, 100), SerializeField]
    private int minCombo = 3;
    [Range(0, 100), SerializeField]
    private int maxCombo = 6;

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
        // LongestCombo + 1 > target means LongestCombo is at least the target. A target of 4
        // passes with LongestCombo 4 and fails with 3.
        if (IsUsedRequiredContent() && gameplayState.LongestCombo + 1 > questData.comboRequired)
        {
            ReportProgress(1);
        }
        else
        {
            ReportProgress(0);
        }
    }

    /// <summary>
    /// When more than one game is required, the description gains the written count of maxProgress.
    /// </summary>
    protected override string GetCustomDescription()
    {
        return GetDescriptonWithTimes(string.Format("REACH COMBO <format>X{0}</format>", questData.comboRequired), maxProgress);
    }

    protected override void GenerateQuest()
    {
        // Inclusive draw between minCombo and maxCombo, thanks to the +1 on the exclusive int
        // upper bound.
        questData = new QuestData(Random.Range(minCombo, maxCombo + 1));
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
        public QuestData(int comboRequired)
        {
            this.comboRequired = comboRequired;
        }

        public int comboRequired { get; private set; }

        public static QuestData GetEmpty()
        {
            return new QuestData();
        }

        string IQuestData.GetDataAsString()
        {
            return string.Format("{0}", comboRequired);
        }
        void IQuestData.SetDataFromString(string dataAsString)
        {
            comboRequired = int.Parse(dataAsString);
        }
    }
}
