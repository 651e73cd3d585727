using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace ALROREN.MicroAnalytics
{
    // The events sent in one upload, with who sent them (user, game, version, session) and when.
    public class EventsPack
    {
        private readonly string userID;
        private readonly string bundleID;
        private readonly string appVersion;
        private readonly string sessionID;
        private readonly DateTime sendTime;
        private readonly List<Event> events;
        private readonly Dictionary<string, object> userProperties;

        public EventsPack(string userID, string bundleID, string appVersion, string sessionID, DateTime sendTime, List<Event> events, Dictionary<string, object> userProperties)
        {
            this.userID = userID;
            this.bundleID = bundleID;
            this.appVersion = appVersion;
            this.sessionID = sessionID;
            this.sendTime = sendTime;
            this.events = events;
            this.userProperties = userProperties;
        }

        public List<string> GetGuids()
        {
            return events.ConvertAll(singleEvent => singleEvent.GetGuid());
        }

        public string ToJSON()
        {
            var eventsJSON = new StringBuilder("[");
            for (int i = 0; i < events.Count; i++)
            {
                if (i > 0)
                {
                    eventsJSON.Append(',');
                }
                eventsJSON.Append("{\"guid\":").Append(MicroAnalyticsJSON.ToJSON(events[i].GetGuid()))
                    .Append(",\"data\":").Append(events[i].GetJSONData()).Append('}');
            }
            eventsJSON.Append(']');

            var pack = new StringBuilder("{");
            pack.Append("\"userID\":").Append(MicroAnalyticsJSON.ToJSON(userID));
            pack.Append(",\"bundleID\":").Append(MicroAnalyticsJSON.ToJSON(bundleID));
            pack.Append(",\"appVersion\":").Append(MicroAnalyticsJSON.ToJSON(appVersion));
            pack.Append(",\"sessionID\":").Append(MicroAnalyticsJSON.ToJSON(sessionID));
            pack.Append(",\"sendTime\":").Append(MicroAnalyticsJSON.ToJSON(sendTime.ToString("o", CultureInfo.InvariantCulture)));
            pack.Append(",\"userProperties\":").Append(MicroAnalyticsJSON.ToJSON(userProperties));
            pack.Append(",\"events\":").Append(eventsJSON);
            pack.Append('}');
            return pack.ToString();
        }
    }
}
