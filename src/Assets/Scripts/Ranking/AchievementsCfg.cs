using System;

namespace JalvoVio
{
    // Which achievement id of the ranking service stands for a game achievement.
    [Serializable]
    public class AchievementsCfg
    {
        public RCAchievement achievementEnum;
        public string achievementId;
    }
}
