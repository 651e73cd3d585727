namespace FenleZa
{
    // The quest cooldown rules of the running experiment (ExperimentsManager.GetQuestsExperimentData).
    public interface QuestsExperimentData
    {
        bool GetHasCooldowns();
        int GetMaxQuestsWithoutCooldowns();
        int GetCooldownInMinutess();
    }
}
