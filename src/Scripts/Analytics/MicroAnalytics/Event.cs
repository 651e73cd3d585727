/*
 * Holds one analytics event as an identifier plus a JSON payload, built either from a parameter
 * dictionary or from an already serialised JSON string.
 */
using System.Collections.Generic;
using SimpleJSON;

namespace ALROREN.MicroAnalytics
{
    public class Event
    {
        private readonly string guid;
        private readonly JSONNode jsonData;

        public Event(string guid, Dictionary<string, object> parameters)
        {
            this.guid = guid;
            jsonData = ToJSON(parameters);
        }

        public Event(string guid, string jsonData)
        {
            this.guid = guid;
            this.jsonData = JSON.Parse(jsonData);
        }

        public string GetGuid()
        {
            return guid;
        }

        public JSONNode GetJSONData()
        {
            return jsonData;
        }

        /// <summary>
        /// Null values are skipped, and every other value is stored as its ToString text, so 5
        /// becomes "5" and true becomes "True". A null dictionary throws in the loop.
        /// </summary>
        internal static JSONClass ToJSON(Dictionary<string, object> values)
        {
            var json = new JSONClass();
            foreach (KeyValuePair<string, object> pair in values)
            {
                if (pair.Value != null)
                {
                    json[pair.Key] = pair.Value.ToString();
                }
            }
            return json;
        }
    }
}
