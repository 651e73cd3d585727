/*
 * Declares an experiment's quest cooldown settings: whether, after how many, how long.
 */
namespace FenleZa
{
    public interface QuestsExperimentData
    {
        bool GetHasCooldowns();
        int GetMaxQuestsWithoutCooldowns();
        int GetCooldownInMinutess();
    }
}
