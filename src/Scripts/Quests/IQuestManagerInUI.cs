/*
 * Lets UI read the quest cooldown and regeneration time, and skip the cooldown.
 */
using System;

public interface IQuestManagerInUI
{
    bool IsCooldownActive();
    int GetCooldownInSeconds();
    DateTime GetQuestsRegenerationTime();
    IQuestUI GetQuestUI();
    void SkipCooldown();
}
