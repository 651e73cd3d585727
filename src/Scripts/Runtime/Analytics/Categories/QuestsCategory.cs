/*
 * Reports quest events to Analytics.LogEvent through one nested action type per event, each with a
 * static LogEvent that passes the category name, its own action name and null. Started, Completed
 * and Skipped also send the same four parameters, which GetQuestParameters builds from the quest
 * name, the gum and character requirement flags and the coin reward; SkippedCooldown sends none.
 */
using System.Collections.Generic;

namespace SelbeDor
{
    public class Quests : CA.AnalyticsCategory<Quests>
    {
        public class Started : AnalyticsAction<Started>
        {
            public static void LogEvent(string questName, bool isRequiredGum, bool isRequiredCharacter, int rewardCoins)
            {
                Analytics.LogEvent(CategoryName, ActionName, null, GetQuestParameters(questName, isRequiredGum, isRequiredCharacter, rewardCoins));
            }
        }

        public class Completed : AnalyticsAction<Completed>
        {
            public static void LogEvent(string questName, bool isRequiredGum, bool isRequiredCharacter, int rewardCoins)
            {
                Analytics.LogEvent(CategoryName, ActionName, null, GetQuestParameters(questName, isRequiredGum, isRequiredCharacter, rewardCoins));
            }
        }

        public class Skipped : AnalyticsAction<Skipped>
        {
            public static void LogEvent(string questName, bool isRequiredGum, bool isRequiredCharacter, int rewardCoins)
            {
                Analytics.LogEvent(CategoryName, ActionName, null, GetQuestParameters(questName, isRequiredGum, isRequiredCharacter, rewardCoins));
            }
        }

        public class SkippedCooldown : AnalyticsAction<SkippedCooldown>
        {
            public static void LogEvent()
            {
                Analytics.LogEvent(CategoryName, ActionName, null);
            }
        }

        /// <summary>
        /// A new dictionary is made on each call, and its keys are the parameter names sent with
        /// the event, so renaming a key changes what is reported.
        /// </summary>
        private static Dictionary<string, object> GetQuestParameters(string questName, bool isRequiredGum, bool isRequiredCharacter, int rewardCoins)
        {
            return new Dictionary<string, object>
            {
                { "questName", questName },
                { "isRequiredGum", isRequiredGum },
                { "isRequiredCharacter", isRequiredCharacter },
                { "rewardCoins", rewardCoins },
            };
        }
    }
}
