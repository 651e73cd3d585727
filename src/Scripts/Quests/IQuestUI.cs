/// <summary>
/// Exposes one quest to the UI: reward, current and previous progress (raw and normalized),
/// completion, claiming and skipping.
/// </summary>
public interface IQuestUI
{
    int GetReward();
    int GetCurrentProgress();
    int GetPreviousProgress();
    int GetMaxProgress();
    bool IsCompleted();
    bool IsNew();
    float GetCurrentProgressNormalized();
    float GetPreviousProgressNormalized();
    string GetDescription();
    void SetRequiredContent();
    void OnRewardClaimed();
    void SkipQuest();
}
