/*
 * Logs player performance events under category "PlayerPerformance": end-of-game results, gum and
 * character purchases, world unlocks, and whether the continue offer was shown, taken or skipped.
 * Each method packs its arguments into a fresh dictionary, keyed by the argument names, and passes
 * it to Analytics.LogEvent. A label is sent only where a nested label class exists.
 */
using System.Collections.Generic;

namespace SelbeDor
{
    public class PlayerPerformance : CA.AnalyticsCategory<PlayerPerformance>
    {
        public class GameResults : AnalyticsAction<GameResults>
        {
            /// <summary>
            /// Sends action "GameResults" with no label and ten parameters; the values are passed
            /// as boxed int and bool objects, not as text.
            /// </summary>
            public static void LogEvent(int score, int coins, int balloons, int perfects, int longestCombo,
                bool wasNewHighScore, bool wasContinueUsed, int gum, int character, bool isMicrophoneMode)
            {
                var parameters = new Dictionary<string, object>
                {
                    { "score", score },
                    { "coins", coins },
                    { "balloons", balloons },
                    { "perfects", perfects },
                    { "longestCombo", longestCombo },
                    { "wasNewHighScore", wasNewHighScore },
                    { "wasContinueUsed", wasContinueUsed },
                    { "gum", gum },
                    { "character", character },
                    { "isMicrophoneMode", isMicrophoneMode },
                };
                Analytics.LogEvent(CategoryName, ActionName, null, parameters);
            }
        }

        public class Bought : AnalyticsAction<Bought>
        {
            /// <summary>
            /// Example: Bought.Gum.LogEvent(3, 500, true) sends category "PlayerPerformance",
            /// action "Bought" and label "Gum", with gumID 3, price 500 and wasDiscounted true.
            /// </summary>
            public class Gum : AnalyticsLabel<Gum>
            {
                public static void LogEvent(int gumID, int price, bool wasDiscounted)
                {
                    var parameters = new Dictionary<string, object>
                    {
                        { "gumID", gumID },
                        { "price", price },
                        { "wasDiscounted", wasDiscounted },
                    };
                    Analytics.LogEvent(CategoryName, ActionName, LabelName, parameters);
                }
            }

            /// <summary>
            /// Same shape as Gum, but with characterID and the label "Character".
            /// </summary>
            public class Character : AnalyticsLabel<Character>
            {
                public static void LogEvent(int characterID, int price, bool wasDiscounted)
                {
                    var parameters = new Dictionary<string, object>
                    {
                        { "characterID", characterID },
                        { "price", price },
                        { "wasDiscounted", wasDiscounted },
                    };
                    Analytics.LogEvent(CategoryName, ActionName, LabelName, parameters);
                }
            }
        }

        public class WorldUnlocked : AnalyticsAction<WorldUnlocked>
        {
            /// <summary>
            /// Sent with no label, so the event's label entry stays null.
            /// </summary>
            public static void LogEvent(int unlockedWorldsCount, bool allBoughtWorldsUnlocked)
            {
                var parameters = new Dictionary<string, object>
                {
                    { "unlockedWorldsCount", unlockedWorldsCount },
                    { "allBoughtWorldsUnlocked", allBoughtWorldsUnlocked },
                };
                Analytics.LogEvent(CategoryName, ActionName, null, parameters);
            }
        }

        public class Continue : AnalyticsAction<Continue>
        {
            /// <summary>
            /// The Continue labels are Displayed, Collected and Skipped; none of them uses
            /// TryReportOneTimeEvent, so every call is logged.
            /// </summary>
            public class Displayed : AnalyticsLabel<Displayed>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            public class Collected : AnalyticsLabel<Collected>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            public class Skipped : AnalyticsLabel<Skipped>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
        }
    }
}
