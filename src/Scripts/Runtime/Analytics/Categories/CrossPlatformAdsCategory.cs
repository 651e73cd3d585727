/*
 * Logs cross-platform ad displays, clicks and skips under category "CrossPlatformAds", with each
 * nested class name as the action, no label, and the game name as a parameter.
 */
using System.Collections.Generic;

namespace SelbeDor
{
    public class CrossPlatformAds : CA.AnalyticsCategory<CrossPlatformAds>
    {
        public class Displayed : AnalyticsAction<Displayed>
        {
            public static void LogEvent(string gameName)
            {
                // Inside each nested class, ActionName resolves to that class's own name, so this
                // sends action "Displayed".
                Analytics.LogEvent(CategoryName, ActionName, null, GetGameParameters(gameName));
            }
        }

        public class Clicked : AnalyticsAction<Clicked>
        {
            public static void LogEvent(string gameName)
            {
                Analytics.LogEvent(CategoryName, ActionName, null, GetGameParameters(gameName));
            }
        }

        public class Skipped : AnalyticsAction<Skipped>
        {
            public static void LogEvent(string gameName)
            {
                Analytics.LogEvent(CategoryName, ActionName, null, GetGameParameters(gameName));
            }
        }

        /// <summary>
        /// Builds a new dictionary on every call; the nested classes can call it even though it is
        /// private.
        /// </summary>
        private static Dictionary<string, object> GetGameParameters(string gameName)
        {
            return new Dictionary<string, object>
            {
                { "gameName", gameName },
            };
        }
    }
}
