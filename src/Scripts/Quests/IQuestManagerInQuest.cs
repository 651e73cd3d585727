/// <summary>
/// Callbacks a quest sends to its manager when progress changes or a reward is claimed.
/// </summary>
public interface IQuestManagerInQuest
{
    void OnProgressChanged();
    void OnRewardClaimed();
}
