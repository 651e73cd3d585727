/*
 * Bundles a list of events with user, app and session fields and serialises them into one JSON
 * object for upload. GetGuids returns the same events' identifiers, so the uploader can report
 * which events succeeded or failed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SimpleJSON;

namespace ALROREN.MicroAnalytics
{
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
            // The guids keep the order of the events list.
            return events.ConvertAll(singleEvent => singleEvent.GetGuid());
        }

        public string ToJSON()
        {
            var eventsJSON = new JSONArray();
            foreach (Event singleEvent in events)
            {
                var eventJSON = new JSONClass();
                eventJSON["guid"] = singleEvent.GetGuid();
                // The data is nested as a JSON node, not as an escaped string.
                eventJSON["data"] = singleEvent.GetJSONData();
                eventsJSON.Add(eventJSON);
            }

            var pack = new JSONClass();
            pack["userID"] = userID;
            pack["bundleID"] = bundleID;
            pack["appVersion"] = appVersion;
            pack["sessionID"] = sessionID;
            // Uses the round-trip "o" format with the invariant culture, so the text does not
            // depend on the device locale.
            pack["sendTime"] = sendTime.ToString("o", CultureInfo.InvariantCulture);
            // User properties go through the same filter as event data, with nulls dropped and
            // other values stored as text. The dictionary must not be null.
            pack["userProperties"] = Event.ToJSON(userProperties);
            pack["events"] = eventsJSON;
            return pack.ToString();
        }
    }
}
