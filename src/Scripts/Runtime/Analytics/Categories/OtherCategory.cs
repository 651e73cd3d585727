/*
 * Logs miscellaneous events under category "Other" with no label: dropped analytics events with
 * their count, and taps on an in-app buy button with the product.
 */
using System.Collections.Generic;

namespace SelbeDor
{
    public class Other : CA.AnalyticsCategory<Other>
    {
        public class MicroAnalyticsEventsDropped : AnalyticsAction<MicroAnalyticsEventsDropped>
        {
            public static void LogEvent(int droppedEventsCount)
            {
                var parameters = new Dictionary<string, object>
                {
                    { "droppedEventsCount", droppedEventsCount },
                };
                Analytics.LogEvent(CategoryName, ActionName, null, parameters);
            }
        }

        public class InappBuyButtonClicked : AnalyticsAction<InappBuyButtonClicked>
        {
            public static void LogEvent(InAppProduct product)
            {
                // The product enum value is passed boxed, as the value itself rather than as a
                // string or number.
                var parameters = new Dictionary<string, object>
                {
                    { "product", product },
                };
                Analytics.LogEvent(CategoryName, ActionName, null, parameters);
            }
        }
    }
}
