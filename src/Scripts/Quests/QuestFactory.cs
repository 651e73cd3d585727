/*
 * Picks which quest definition to hand out and looks definitions up by ID. The source is an
 * inspector-set debug ID, then an ordered onboarding list, then a random enabled standard quest.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestFactory : MonoBehaviour
{
    [SerializeField] private int debugQuestID;
    [SerializeField] private List<QuestInstanceInfo> onboardingQuests = null;
    [SerializeField] private List<QuestInstanceInfo> questInstanceInfos = null;

    public QuestInstanceInfo GetNewQuest()
    {
        // In debug mode only the entry whose ID equals debugQuestID is returned, or null if none
        // matches.
        if(DBs.BuildSettingsDB.QuestsDebugMode)
        {
            return questInstanceInfos.Find(x => x.ID == debugQuestID);
        }

        //Check if onboarding quest is over
        int onboardingQuestID = DeviceData.OnboardingQuestID;
        // The persisted counter indexes the onboarding list in order and is advanced before
        // returning, so each entry is handed out once: with two entries, calls return index 0,
        // then 1, then fall through to random quests.
        if (onboardingQuestID < onboardingQuests.Count)
        {
            DeviceData.OnboardingQuestID++;
            return onboardingQuests[onboardingQuestID];
        }

        //Otherwise use the standard randomized quests
        List<QuestInstanceInfo> enabledQuestsInstanceInfo = questInstanceInfos.FindAll(x => x.Enabled == true);
        return enabledQuestsInstanceInfo.RandomElement();
    }

    public QuestInstanceInfo GetQuest(int id)
    {
        List<QuestInstanceInfo> allQuestsInstanceInfo = new List<QuestInstanceInfo>();
        // Onboarding entries are searched first, so on a duplicate ID they win; an unknown ID
        // gives null.
        allQuestsInstanceInfo.AddRange(onboardingQuests);
        allQuestsInstanceInfo.AddRange(questInstanceInfos);
        return allQuestsInstanceInfo.Find(x => x.ID == id);
    }
}
