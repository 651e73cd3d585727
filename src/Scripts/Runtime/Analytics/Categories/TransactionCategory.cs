/*
 * Reports an in-app purchase by passing the transaction category name, the InApp action name, null
 * and a single "product" parameter holding the InAppProduct to Analytics.LogEvent.
 */
using System.Collections.Generic;

namespace SelbeDor
{
    public class Transaction : CA.AnalyticsCategory<Transaction>
    {
        public class InApp : AnalyticsAction<InApp>
        {
            public static void LogEvent(InAppProduct product)
            {
                var parameters = new Dictionary<string, object>
                {
                    { "product", product },
                };
                Analytics.LogEvent(CategoryName, ActionName, null, parameters);
            }
        }
    }
}
