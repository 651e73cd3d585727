/*
 * Derives the analytics category, action and label strings from type names, so renaming a class
 * changes the string that is reported.
 */
using System;
using UnityEngine;

namespace CA
{
    public class AnalyticsCategory<TCategory>
    {
        public static string CategoryName { get { return typeof(TCategory).Name; } }

        public class AnalyticsAction<TAction>
        {
            public static string ActionName { get { return typeof(TAction).Name; } }
        }

        public class AnalyticsLabel<TLabel>
        {
            private const string ONE_TIME_EVENT_PREFS_KEY_PREFIX = "ANALYTICS_ONE_TIME_EVENT_";

            public static string LabelName { get { return typeof(TLabel).Name; } }

            protected static void TryReportOneTimeEvent(Action reportEvent)
            {
                // FullName includes the enclosing types, so Offers.LikeMe.Displayed and
                // Offers.VideoGift.Displayed get separate keys.
                string key = ONE_TIME_EVENT_PREFS_KEY_PREFIX + typeof(TLabel).FullName;
                if (PlayerPrefs.HasKey(key))
                {
                    return;
                }

                // The key is set before reporting, so if reportEvent throws, every later attempt
                // is still blocked.
                PlayerPrefs.SetInt(key, 1);
                reportEvent();
            }
        }
    }
}
