using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace ALROREN.MicroAnalytics
{
    // Writes event parameters as JSON. ';' inside strings is written as \u003b, so a queued event never holds the queue separator.
    static class MicroAnalyticsJSON
    {
        public static string ToJSON(Dictionary<string, object> values)
        {
            var json = new StringBuilder("{");
            bool first = true;
            foreach (KeyValuePair<string, object> pair in values)
            {
                if (!first)
                {
                    json.Append(',');
                }
                first = false;
                json.Append(ToJSON(pair.Key)).Append(':').Append(ToJSON(pair.Value));
            }
            json.Append('}');
            return json.ToString();
        }

        public static string ToJSON(object value)
        {
            if (value == null)
            {
                return "null";
            }
            if (value is bool)
            {
                return (bool)value ? "true" : "false";
            }
            if (value is Enum)
            {
                return ToJSON(value.ToString());
            }
            if (value is int || value is long || value is short || value is byte || value is uint || value is ulong || value is ushort || value is sbyte)
            {
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            if (value is float || value is double || value is decimal)
            {
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            if (value is Dictionary<string, object>)
            {
                return ToJSON((Dictionary<string, object>)value);
            }
            return ToJSON(Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        public static string ToJSON(string text)
        {
            var json = new StringBuilder("\"");
            foreach (char character in text)
            {
                switch (character)
                {
                    case '"': json.Append("\\\""); break;
                    case '\\': json.Append("\\\\"); break;
                    case '\n': json.Append("\\n"); break;
                    case '\r': json.Append("\\r"); break;
                    case '\t': json.Append("\\t"); break;
                    case ';': json.Append("\\u003b"); break;
                    default:
                        if (character < ' ')
                        {
                            json.Append("\\u").Append(((int)character).ToString("x4"));
                        }
                        else
                        {
                            json.Append(character);
                        }
                        break;
                }
            }
            json.Append('"');
            return json.ToString();
        }
    }
}
