/*
 * Replaces the selected gum or character with the quest's one. This happens only when the quest
 * setup button was pressed and the quest value is not -1.
 */
using UnityEngine;

public class DeviceDataHelper
{
    public static void TryOverrideSelectedGumWithQuestGum()
    {
        if (DeviceData.IsQuestSetupButtonPressed && DeviceData.QuestGum != -1)
        {
            DeviceData.SelectedGum = DeviceData.QuestGum;
        }
    }

    public static void TryOverrideSelectedCharacterWithQuestCharacter()
    {
        if (DeviceData.IsQuestSetupButtonPressed && DeviceData.QuestCharacter != -1)
        {
            DeviceData.SelectedCharacter = DeviceData.QuestCharacter;
        }
    }
}
