/*
 * Logs offer events under category "Offers", with one action per offer type and one label per
 * outcome. Each LogEvent here reaches Analytics.LogEvent with all three names resolved from type
 * names. None of them goes through TryReportOneTimeEvent, so every call is logged. Only CrossPromo
 * adds a parameter: the bundle id of the promoted game.
 */
using System.Collections.Generic;

namespace SelbeDor
{
    /// <summary>
    /// Deriving from CA.AnalyticsCategory&lt;Offers&gt; makes CategoryName "Offers" and brings the
    /// nested AnalyticsAction and AnalyticsLabel types into scope for the classes below.
    /// </summary>
    public class Offers : CA.AnalyticsCategory<Offers>
    {
        public class LikeMe : AnalyticsAction<LikeMe>
        {
            /// <summary>
            /// In this label class, LabelName comes from its own base, ActionName from the base of
            /// the enclosing LikeMe, and CategoryName from the base of Offers. LogEvent therefore
            /// sends "Offers", "LikeMe", "Displayed".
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

            /// <summary>
            /// It shares its simple name with other Skipped classes, but its full type name keeps
            /// any one-time key distinct from theirs.
            /// </summary>
            public class Skipped : AnalyticsLabel<Skipped>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
        }

        /// <summary>
        /// Same three labels as LikeMe; only ActionName differs, giving "VideoGift".
        /// </summary>
        public class VideoGift : AnalyticsAction<VideoGift>
        {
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

        /// <summary>
        /// Reports action "RateMe" with the same Displayed, Collected and Skipped labels.
        /// </summary>
        public class RateMe : AnalyticsAction<RateMe>
        {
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

        /// <summary>
        /// Reports action "Vip"; none of its labels sends any parameters.
        /// </summary>
        public class Vip : AnalyticsAction<Vip>
        {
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

        /// <summary>
        /// Reports action "CharacterDiscount"; which character was discounted is not part of these
        /// events.
        /// </summary>
        public class CharacterDiscount : AnalyticsAction<CharacterDiscount>
        {
            /// <summary>
            /// Name lookup finds ActionName in the enclosing class before reaching Offers, so these
            /// labels send "CharacterDiscount".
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

        /// <summary>
        /// Reports action "GumDiscount"; as with CharacterDiscount, no item id is sent.
        /// </summary>
        public class GumDiscount : AnalyticsAction<GumDiscount>
        {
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

        /// <summary>
        /// Interstitial has only the Displayed and Collected labels; this action has no Skipped
        /// outcome.
        /// </summary>
        public class Interstitial : AnalyticsAction<Interstitial>
        {
            public class Displayed : AnalyticsLabel<Displayed>
            {
                /// <summary>
                /// Sends "Offers", "Interstitial", "Displayed" with no parameters.
                /// </summary>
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
        }

        /// <summary>
        /// Reports action "CrossPromo"; each of its labels also carries the promoted game's bundle
        /// id.
        /// </summary>
        public class CrossPromo : AnalyticsAction<CrossPromo>
        {
            public class Displayed : AnalyticsLabel<Displayed>
            {
                public static void LogEvent(string gameBundleID)
                {
                    // A fresh dictionary is built on every call. Analytics.LogEvent merges
                    // gameBundleID after category, action and label, so the key does not clash
                    // with them.
                    var parameters = new Dictionary<string, object>
                    {
                        { "gameBundleID", gameBundleID },
                    };
                    Analytics.LogEvent(CategoryName, ActionName, LabelName, parameters);
                }
            }

            public class Collected : AnalyticsLabel<Collected>
            {
                public static void LogEvent(string gameBundleID)
                {
                    var parameters = new Dictionary<string, object>
                    {
                        { "gameBundleID", gameBundleID },
                    };
                    // Example: calling Collected.LogEvent with bundle id x sends category
                    // "Offers", action "CrossPromo", label "Collected" and gameBundleID x.
                    Analytics.LogEvent(CategoryName, ActionName, LabelName, parameters);
                }
            }

            public class Skipped : AnalyticsLabel<Skipped>
            {
                public static void LogEvent(string gameBundleID)
                {
                    var parameters = new Dictionary<string, object>
                    {
                        { "gameBundleID", gameBundleID },
                    };
                    // A null gameBundleID is still added to the dictionary, as a null value.
                    Analytics.LogEvent(CategoryName, ActionName, LabelName, parameters);
                }
            }
        }
    }
}
