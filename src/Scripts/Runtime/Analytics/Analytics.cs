/*
 * Builds an event dictionary from category, action, label and any extra parameters, then hands it
 * to a MicroAnalytics object found in the scene and cached.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SelbeDor
{
    public static class Analytics
    {
        private static ALROREN.MicroAnalytics.MicroAnalytics microAnalytics;

        public static void LogEvent(string category, string action, string label, Dictionary<string, object> parameters = null)
        {
            var eventData = new Dictionary<string, object>
            {
                { "category", category },
                { "action", action },
                { "label", label },
            };

            if (parameters != null)
            {
                foreach (KeyValuePair<string, object> parameter in parameters)
                {
                    // Parameters are copied after the three fixed keys, so a parameter named
                    // "label" would replace the label.
                    eventData[parameter.Key] = parameter.Value;
                }
            }

            // Unity's null check also treats a destroyed object as null, so a lost instance is
            // looked up again on the next call.
            if (microAnalytics == null)
            {
                microAnalytics = Object.FindObjectOfType<ALROREN.MicroAnalytics.MicroAnalytics>();
            }

            if (microAnalytics == null)
            {
                Debug.LogWarning("Analytics. MicroAnalytics is not running, event not queued: " + category + " " + action + " " + label);
                return;
            }

            microAnalytics.LogEvent(eventData);
        }
    }
}
