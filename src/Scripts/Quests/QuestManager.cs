/*
 * Owns the single current quest: restores it from cloud data on Awake and replaces it when its
 * reward is claimed. New quests are throttled by a cooldown whose on/off switch, quest allowance
 * and length come from experiment data. A persisted count of quests left before cooldown drops by
 * one per new quest; at zero no quest is set and the UI shows the cooldown. Update polls the
 * regeneration time, refilling the count and starting a quest once it passes. The quest reports
 * back, and the UI reads state, through the two explicit interface implementations.
 */
using System;
using UnityEngine;
using JalvoVio;
using FenleZa;

public class QuestManager : MonoBehaviour, IQuestManagerInQuest, IQuestManagerInUI
{
    [SerializeField] QuestFactory factory = null;
    [SerializeField] QuestUIManager uiManager = null;

    /// <summary>
    /// Sentinel for "no ID", also used by the UI for character and gum IDs.
    /// </summary>
    public const int NOT_SET = -1;
    private const int MIN_HOURS_TO_NOTIFICATION = 4;

    private IQuest currentQuest;
    private DateTime cachedRegenerationTime;

    /// <summary>
    /// Each of these re-reads experiment data on every access.
    /// </summary>
    bool hasCooldowns { get { return Singleton<ExperimentsManager>.Instance.GetQuestsExperimentData().GetHasCooldowns(); } }
    int maxQuestsWithoutCooldown { get { return Singleton<ExperimentsManager>.Instance.GetQuestsExperimentData().GetMaxQuestsWithoutCooldowns(); } }
    float cooldownInMinutes { get { return Singleton<ExperimentsManager>.Instance.GetQuestsExperimentData().GetCooldownInMinutess(); } }

    private void Awake()
    {
        // Init comes before loading because SetQuest notifies uiManager.
        uiManager.Init(this);
        cachedRegenerationTime = StoredData.CloudData.QuestsRegenerationTime;

        TryLoadQuest();
    }

    private void TryLoadQuest()
    {
        if(StoredData.CloudData.IsQuestActive)
        {
            QuestInstanceInfo questInstanceInfo = factory.GetQuest(StoredData.CloudData.QuestID);
            SetQuest(questInstanceInfo.IQuest, false);
        }
        else
        {
            TrySetNewQuest();
        }
    }

    private void TrySetNewQuest()
    {
        if (currentQuest != null)
        {
            currentQuest.EndQuest();
            currentQuest = null;
            StoredData.CloudData.QuestID = NOT_SET;
        }

        // Example: with an allowance of 3, three new quests bring the count to 0, and the next
        // claimed reward leaves no quest and schedules a notification instead.
        if(!hasCooldowns || StoredData.CloudData.QuestsBeforeCooldownCount > 0)
        {
            SetNewQuest();
            uiManager.OnNewQuestStarted();
        }
        else
        {
            ScheduleNotification();
            uiManager.OnNewQuestStarted();
        }
    }

    private void SetNewQuest()
    {
        if(hasCooldowns)
        {
            StoredData.CloudData.QuestsBeforeCooldownCount--;
        }

        QuestInstanceInfo quest = factory.GetNewQuest();
        StoredData.CloudData.QuestID = quest.ID;
        SetQuest(quest.IQuest, true);
    }

    void Update()
    {
        int cooldownInSeconds = GetCooldownInSeconds();
        TimeSpan cooldownTimeSpan = new TimeSpan(0, 0, cooldownInSeconds);
        TryRegenerateQuests(false);
    }

    private void TryRegenerateQuests(bool skipCooldown = false)
    {
        if(hasCooldowns)
        {
            // skipCooldown lets an ad-rewarded skip regenerate before the stored time.
            if(DateTime.Now > cachedRegenerationTime || skipCooldown)
            {
                if (currentQuest == null)
                {
                    // With no quest the full allowance is restored and a quest started at once,
                    // which spends one; with a quest still running, one is treated as already
                    // spent.
                    StoredData.CloudData.QuestsBeforeCooldownCount = maxQuestsWithoutCooldown;
                    TrySetNewQuest();
                }
                else
                {
                    StoredData.CloudData.QuestsBeforeCooldownCount = maxQuestsWithoutCooldown - 1;
                }
                cachedRegenerationTime = DateTime.Now + new TimeSpan(0, 0, GetCooldownInSeconds());
                StoredData.CloudData.QuestsRegenerationTime = cachedRegenerationTime;
                CancelNotification();
            }
        }
    }

    private void ScheduleNotification()
    {
        // Example: 20 minutes left is 1200 s, but the four-hour floor of 14400 s wins.
        int leftCooldownInSeconfds = (int)(StoredData.CloudData.QuestsRegenerationTime - DateTime.Now).TotalSeconds;
        int minCooldownInSeconds = MIN_HOURS_TO_NOTIFICATION * 60 * 60;
        int cooldownToSet = Mathf.Max(leftCooldownInSeconfds, minCooldownInSeconds);
        Singleton<LocalNotificationAdapter>.Instance.ScheduleNewQuestsNotification(cooldownToSet);
    }

    private void CancelNotification()
    {
        Singleton<LocalNotificationAdapter>.Instance.CancelNewQuestsNotification();
    }

    private void SetQuest(IQuest quest, bool isNewQuest)
    {
        // Assigned before StartQuest so UI refreshes triggered during the start already read the
        // new quest.
        currentQuest = quest;
        quest.StartQuest(isNewQuest, this);
        uiManager.OnNewQuestStarted();
    }

    private int GetCooldownInSeconds()
    {
        // Example: 2.5 minutes gives 150 seconds.
        return Mathf.RoundToInt(cooldownInMinutes * 60);
    }

    #region Delegate IQuestManagerInQuest

    void IQuestManagerInQuest.OnProgressChanged()
    {
        uiManager.OnProgressChanged();
    }

    void IQuestManagerInQuest.OnRewardClaimed()
    {
        TrySetNewQuest();
    }

    #endregion

    #region Delegate IQuestManagerInUI

    bool IQuestManagerInUI.IsCooldownActive()
    {
        // Cooldown shows only while cooldowns are enabled and no quest is active.
        return hasCooldowns && currentQuest == null;
    }

    int IQuestManagerInUI.GetCooldownInSeconds()
    {
        return GetCooldownInSeconds();
    }

    DateTime IQuestManagerInUI.GetQuestsRegenerationTime()
    {
        return cachedRegenerationTime;
    }

    IQuestUI IQuestManagerInUI.GetQuestUI()
    {
        if (currentQuest != null)
        {
            return currentQuest.GetQuestUI();
        }
        else
        {
            return null;
        }
    }

    void IQuestManagerInUI.SkipCooldown()
    {
        TryRegenerateQuests(true);

        SelbeDor.Quests.SkippedCooldown.LogEvent();
        SelbeDor.Onboarding.Milestones.QuestCooldownSkipped.LogEvent();
    }

    #endregion
}
