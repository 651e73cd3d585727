using System.Collections.Generic;

namespace ALROREN.MicroAnalytics
{
    // One queued analytics event: its guid and its parameters as a JSON object (kept without ';', which separates queued events).
    public class Event
    {
        private readonly string guid;
        private readonly string jsonData;

        public Event(string guid, Dictionary<string, object> parameters)
        {
            this.guid = guid;
            jsonData = MicroAnalyticsJSON.ToJSON(parameters);
        }

        public Event(string guid, string jsonData)
        {
            this.guid = guid;
            this.jsonData = jsonData;
        }

        public string GetGuid()
        {
            return guid;
        }

        public string GetJSONData()
        {
            return jsonData;
        }
    }
}
