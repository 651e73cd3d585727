/*
 * Serializable pair that maps an RCAchievement value to its string achievement id.
 */
using System;

namespace JalvoVio
{
    [Serializable]
    public class AchievementsCfg
    {
        public RCAchievement achievementEnum;
        public string achievementId;
    }
}
