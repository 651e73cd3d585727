using System;
using UnityEngine;

namespace CA
{
    // An analytics event is named by three nested classes: the category, the action inside it
    // and the label inside the action (e.g. Onboarding.Milestones.GameStarted). Each name is the class name.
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

            // Reports the event only the first time on this device; a PlayerPrefs flag remembers that it was reported.
            protected static void TryReportOneTimeEvent(Action reportEvent)
            {
                string key = ONE_TIME_EVENT_PREFS_KEY_PREFIX + typeof(TLabel).FullName;
                if (PlayerPrefs.HasKey(key))
                {
                    return;
                }

                PlayerPrefs.SetInt(key, 1);
                reportEvent();
            }
        }
    }
}
