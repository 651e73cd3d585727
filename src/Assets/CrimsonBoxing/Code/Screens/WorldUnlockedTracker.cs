/*
 * Reports world unlocks to analytics by comparing the count of currently unlocked worlds with a
 * list of world IDs saved in DeviceData. Experience changes, character purchases and gum purchases
 * all trigger a refresh. When more worlds are unlocked than were saved, the list is updated and
 * events are logged.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 
/// Quick way to create worldUnlocked tracker
/// </summary>
///

public class WorldUnlockedTracker : MonoBehaviour
{
    private void Awake()
    {
        // An empty saved list is seeded with the current unlocked worlds, so worlds already
        // unlocked are not reported.
        if (GetList(DeviceData.WorldsSeenInTracker).Count == 0)
        {
            SetWorldsSeen();
        }

        PlayerDataFacade.OnExpAmountChanged += OnExpValueChanged;
        StoredDataHelper.OnCharacterBought += OnCharacterBought;
        StoredDataHelper.OnGumBought += OnGumBought;
    }

    private void OnDestroy()
    {
        PlayerDataFacade.OnExpAmountChanged -= OnExpValueChanged;
        StoredDataHelper.OnCharacterBought -= OnCharacterBought;
        StoredDataHelper.OnGumBought -= OnGumBought;
    }

    void OnExpValueChanged(int exp)
    {
        Refresh();
    }
    void OnCharacterBought(int character)
    {
        Refresh();
    }
    void OnGumBought(int gum)
    {
        Refresh();
    }

    void Refresh()
    {
        // The saved list is updated first, so the same unlock is reported only once.
        if (IsNewWorldAvailable())
        {
            SetWorldsSeen();
            // This flag is true only when the current level meets the required level of every
            // unlocked world.
            bool allBoughtWorldsUnlocked = true;

            var unlockedWorldsList = StoredDataHelper.GetUnlockedWorldsList();
            foreach (var item in unlockedWorldsList)
            {
                int currentLevel = StoredDataHelper.GetCurrentLevel();
                int requiredLevel = DBs.WorldStatsDB.GetRequiredLevel(item);
                if (currentLevel < requiredLevel )
                {
                    allBoughtWorldsUnlocked = false;
                    break;
                }
            }                        

            SelbeDor.PlayerPerformance.WorldUnlocked.LogEvent(GetUnlockedWorldsCount(), allBoughtWorldsUnlocked);

            // The onboarding milestone fires only when the unlocked count is exactly 2.
            if (GetUnlockedWorldsCount() == 2)
            {
                SelbeDor.Onboarding.Milestones.WorldUnlocked.LogEvent();
            }
        }
    }

    bool IsNewWorldAvailable()
    {
        int unlockedWorlds = GetUnlockedWorldsCount();
        int worldsSeen = GetList(DeviceData.WorldsSeenInTracker).Count;

        return worldsSeen < unlockedWorlds;
    }

    int GetUnlockedWorldsCount()
    {
        return StoredDataHelper.GetUnlockedWorldsList().Count;
    }

    void SetWorldsSeen()
    {
        // The list is stored as a '-'-separated string, which GetList splits back on '-'.
        DeviceData.WorldsSeenInTracker = StoredDataHelper.GetUnlockedWorldsList().ToString("-");
    }

    List<int> GetList(string data)
    {
        if (string.IsNullOrEmpty(data))
        {
            return new List<int>();
        }

        return CommonExtensions.Split<int>(data, '-');
    }
}
