/*
 * Runs the one active quest. Its state lives in StoredData.CloudData: current and max progress,
 * the required character and gum, and the quest data string. Because of this, progress survives
 * reloads, and the instance only caches the manager, the new flag and the previous progress. The
 * manager starts a quest through IQuest.StartQuest, subclasses feed results in through
 * ReportProgress or SetProgress, and every progress write notifies the manager. Subclasses supply
 * the description text, their event subscriptions and their own IQuestData. The UI reads progress,
 * description and reward through IQuestUI, and claiming the reward adds coins and hands control
 * back to the manager.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class BaseQuest : MonoBehaviour, IQuest, IQuestUI
{
    /// <summary>
    /// Sentinel kept in the required character and gum fields to mean "no requirement";
    /// IsRequiredCharacter and IsRequiredGum test against it.
    /// </summary>
    public const int NOT_SET = -1;
    /// <summary>
    /// Tags written into the description as $CHAR=id$ and $GUM=id$ tokens by GetDescription.
    /// </summary>
    public const string CHARACTER_MARKER = "CHAR";
    public const string GUM_MARKER = "GUM";

    /// <summary>
    /// Candidate values for maxProgress. The base SetMaxProgress picks one at random; subclasses
    /// that override SetMaxProgress ignore this list.
    /// </summary>
    [SerializeField]
    private List<int> possibleMaxProgresses = new List<int> { 1 };
    /// <summary>
    /// When false, a new quest never requires a specific character or gum.
    /// </summary>
    [SerializeField]
    private bool allowRequireContent = true;

    /// <summary>
    /// These four properties read and write the cloud save directly, so the save holds one set of
    /// quest fields, shared by whichever BaseQuest is active.
    /// </summary>
    private int currentProgress
    {
        get
        {
            return StoredData.CloudData.QuestCurrentProgress;
        }
        set
        {
            StoredData.CloudData.QuestCurrentProgress = value;
        }
    }
    protected int maxProgress
    {
        get
        {
            return StoredData.CloudData.QuestMaxProgress;
        }
        set
        {
            StoredData.CloudData.QuestMaxProgress = value;
        }
    }
    private int requiredCharacter
    {
        get
        {
            return StoredData.CloudData.QuestRequiredCharacter;
        }
        set
        {
            StoredData.CloudData.QuestRequiredCharacter = value;
        }
    }
    private int requiredGum
    {
        get
        {
            return StoredData.CloudData.QuestRequiredGum;
        }
        set
        {
            StoredData.CloudData.QuestRequiredGum = value;
        }
    }

    private IQuestManagerInQuest questManager;
    private bool isNewQuest;
    /// <summary>
    /// Progress value from before the latest SetProgress call. It is kept only in memory, so after
    /// a restart it is 0 until the first report.
    /// </summary>
    private int previousProgress;

    /// <summary>
    /// CustomStartQuest subscribes to events before generation or restore. For a new quest the
    /// order matters. Required content is drawn first, because subclasses such as CollectCoinsQuest
    /// read it in SetMaxProgress. GenerateQuest then fills the quest data before it is serialized.
    /// A resumed quest only restores its data string, since progress and max come straight from the
    /// save.
    /// </summary>
    void IQuest.StartQuest(bool isNewQuest, IQuestManagerInQuest questManager)
    {
        this.questManager = questManager;
        this.isNewQuest = isNewQuest;

        CustomStartQuest();

        if (isNewQuest)
        {
            currentProgress = 0;
            // Clears earlier requirements, so a draw that picks nothing below leaves the quest
            // with no requirement.
            requiredCharacter = NOT_SET;
            requiredGum = NOT_SET;

            SetRequiredCharacterAndGum();
            GenerateQuest();
            SetMaxProgress();
            StoredData.CloudData.QuestData = GetQuestData().GetDataAsString();

            SelbeDor.Quests.Started.LogEvent(GetName(), IsRequiredGum(), IsRequiredCharacter(), GetRewardCoins());
        }
        else
        {
            GetQuestData().SetDataFromString(StoredData.CloudData.QuestData);
        }

        // Notifies the manager in both branches, so it reflects the started or the restored state.
        questManager.OnProgressChanged();
    }

    void IQuest.EndQuest()
    {
        CustomEndQuest();
    }

    IQuestUI IQuest.GetQuestUI()
    {
        return this;
    }

    /// <summary>
    /// Records the old value as previous progress, then clamps the new value into 0..maxProgress.
    /// For example, with max 3, setting 5 stores 3. The clamp relies on maxProgress already being
    /// set.
    /// </summary>
    protected void SetProgress(int value)
    {
        SetPreviousProgress(currentProgress);

        currentProgress = value;
        currentProgress = Mathf.Clamp(currentProgress, 0, maxProgress);

        questManager.OnProgressChanged();
    }

    protected void ResetProgress()
    {
        SetProgress(0);
    }

    /// <summary>
    /// True when every requirement set on the quest matches the player's current selection. With no
    /// requirements set, it is always true.
    /// </summary>
    protected bool IsUsedRequiredContent()
    {
        if (IsRequiredCharacter() && requiredCharacter != DeviceData.SelectedCharacter)
        {
            return false;
        }
        if (IsRequiredGum() && requiredGum != DeviceData.SelectedGum)
        {
            return false;
        }

        return true;
    }

    protected bool IsRequiredGum()
    {
        return requiredGum != NOT_SET;
    }
    protected int GetRequiredGum()
    {
        return requiredGum;
    }

    protected virtual void SetMaxProgress()
    {
        maxProgress = Mathf.Clamp(possibleMaxProgresses.RandomElement(), 0, int.MaxValue);
    }

    /// <summary>
    /// Adds to the stored progress. Reporting 0 still sets previous progress equal to current and
    /// notifies the manager.
    /// </summary>
    protected virtual void ReportProgress(int progress)
    {
        SetProgress(currentProgress + progress);
    }

    int IQuestUI.GetReward()
    {
        return GetRewardCoins();
    }
    int IQuestUI.GetCurrentProgress()
    {
        return currentProgress;
    }
    int IQuestUI.GetPreviousProgress()
    {
        return previousProgress;
    }
    int IQuestUI.GetMaxProgress()
    {
        return maxProgress;
    }
    /// <summary>
    /// The quest counts as completed once progress reaches maxProgress, which SetProgress never
    /// exceeds.
    /// </summary>
    bool IQuestUI.IsCompleted()
    {
        return currentProgress >= maxProgress;
    }
    bool IQuestUI.IsNew()
    {
        return isNewQuest;
    }
    float IQuestUI.GetCurrentProgressNormalized()
    {
        return (float)currentProgress / maxProgress;
    }
    float IQuestUI.GetPreviousProgressNormalized()
    {
        return (float)previousProgress / maxProgress;
    }
    /// <summary>
    /// Appends requirement tokens. The queue gives the first appended clause "with" and the second
    /// "and". With both set the suffix is " with $CHAR=2$ and $GUM=5$"; with only a gum it is "
    /// with $GUM=5$".
    /// </summary>
    string IQuestUI.GetDescription()
    {
        string baseDescription = GetCustomDescription();

        Queue<string> propositionsInQueue = new Queue<string>();
        propositionsInQueue.Enqueue("with");
        propositionsInQueue.Enqueue("and");

        string characterPart = IsRequiredCharacter() ? string.Format(" {0} ${1}={2}$", propositionsInQueue.Dequeue(), CHARACTER_MARKER, requiredCharacter) : string.Empty;
        string gumPart = IsRequiredGum() ? string.Format(" {0} ${1}={2}$", propositionsInQueue.Dequeue(), GUM_MARKER, requiredGum) : string.Empty;

        return baseDescription + characterPart + gumPart;
    }
    /// <summary>
    /// Copies the requirements into device data, including NOT_SET when there is none.
    /// </summary>
    void IQuestUI.SetRequiredContent()
    {
        DeviceData.QuestCharacter = requiredCharacter;
        DeviceData.QuestGum = requiredGum;
    }
    /// <summary>
    /// Logs the completion, adds the coin reward to the save, then hands control to the manager.
    /// </summary>
    void IQuestUI.OnRewardClaimed()
    {
        SelbeDor.Quests.Completed.LogEvent(GetName(), IsRequiredGum(), IsRequiredCharacter(), GetRewardCoins());
        SelbeDor.Onboarding.Milestones.QuestCompleted.LogEvent();

        GrantReward();

        questManager.OnRewardClaimed();
    }
    /// <summary>
    /// Logs the skip and fills progress to max, which makes IsCompleted true. The reward is still
    /// claimed separately through OnRewardClaimed.
    /// </summary>
    void IQuestUI.SkipQuest()
    {
        SelbeDor.Quests.Skipped.LogEvent(GetName(), IsRequiredGum(), IsRequiredCharacter(), GetRewardCoins());

        SetProgress(maxProgress);
    }

    /// <summary>
    /// With howManyTimes 3, the result is the base text, a space, CommonMethods.IntegerToWritten(3)
    /// and " TIMES". For 1 or less, the base text is returned unchanged.
    /// </summary>
    protected static string GetDescriptonWithTimes(string baseDescription, int howManyTimes)
    {
        if (howManyTimes > 1)
        {
            return string.Format("{0} {1} TIMES", baseDescription, CommonMethods.IntegerToWritten(howManyTimes));
        }
        else
        {
            return baseDescription;
        }
    }

    /// <summary>
    /// Each requirement is drawn from the bought list only when more than one item of that kind is
    /// bought and CommonMethods.RandomBool(0.5f) passes.
    /// </summary>
    private void SetRequiredCharacterAndGum()
    {
        if (allowRequireContent)
        {
            if (StoredData.CloudData.CharactersBought.Count > 1 && CommonMethods.RandomBool(0.5f))
            {
                requiredCharacter = StoredDataHelper.GetCharacters(bought: true).RandomElement();
                StoredData.CloudData.QuestRequiredCharacter = requiredCharacter;
            }

            if (StoredData.CloudData.GumsBought.Count > 1 && CommonMethods.RandomBool(0.5f))
            {
                List<int> gumToDraw = StoredDataHelper.GetGums(bought: true);
                requiredGum = gumToDraw.RandomElement();
                StoredData.CloudData.QuestRequiredGum = requiredGum;
            }
        }
    }
    private bool IsRequiredCharacter()
    {
        return requiredCharacter != NOT_SET;
    }
    /// <summary>
    /// The amount is read from the economy experiment data on every call, so logging, display and
    /// granting each query it afresh.
    /// </summary>
    private int GetRewardCoins()
    {
        return FenleZa.ExperimentsManager.Instance.GetEconomyExperimentData().GetQuestReward();
    }

    private void GrantReward()
    {
        StoredData.CloudData.Coins += GetRewardCoins();
    }
    private void SetPreviousProgress(int value)
    {
        previousProgress = value;
    }
    /// <summary>
    /// The runtime type name serves as the quest name in analytics events.
    /// </summary>
    private string GetName()
    {
        return GetType().Name;
    }

    /// <summary>
    /// Subclass hooks: the description text without requirement clauses, subscribing and
    /// unsubscribing to events, the persisted data object, and generation of new quest data.
    /// </summary>
    protected abstract string GetCustomDescription();
    protected abstract void CustomStartQuest();
    protected abstract void CustomEndQuest();
    protected abstract IQuestData GetQuestData();
    protected abstract void GenerateQuest();
}

/// <summary>
/// Quest-specific parameters, saved as one string in CloudData.QuestData. SetDataFromString must
/// accept whatever GetDataAsString produced.
/// </summary>
public interface IQuestData
{
    string GetDataAsString();
    void SetDataFromString(string dataAsString);
}
