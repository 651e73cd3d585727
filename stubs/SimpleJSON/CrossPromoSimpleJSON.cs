// Stand-in for CrossPromoSimpleJSON, the cross-promotion plugin's own copy of SimpleJSON; only reading is used, and the text is parsed by System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace CrossPromoSimpleJSON {
    public abstract class JSONNode {
        // A missing key or index gives a JSONLazyCreator, which compares equal to null.
        public virtual JSONNode this[string key] {
            get { return new JSONLazyCreator(); }
        }

        public virtual JSONNode this[int index] {
            get { return new JSONLazyCreator(); }
        }

        // The text of a value ("1.5", "true", "abc"); empty for objects, arrays and missing nodes.
        public virtual string Value {
            get { return string.Empty; }
        }

        public virtual int Count {
            get { return 0; }
        }

        public float AsFloat {
            get {
                float result;
                return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0f;
            }
        }

        public bool AsBool {
            get {
                bool result;
                return bool.TryParse(Value, out result) ? result : !string.IsNullOrEmpty(Value);
            }
        }

        public JSONArray AsArray {
            get { return this as JSONArray; }
        }

        // Empty text gives null, as the old library did.
        public static JSONNode Parse(string text) {
            if (string.IsNullOrWhiteSpace(text)) {
                return null;
            }
            using (JsonDocument document = JsonDocument.Parse(text)) {
                return FromElement(document.RootElement);
            }
        }

        private static JSONNode FromElement(JsonElement element) {
            switch (element.ValueKind) {
                case JsonValueKind.Object:
                    JSONClass jsonClass = new JSONClass();
                    foreach (JsonProperty property in element.EnumerateObject()) {
                        jsonClass.Set(property.Name, FromElement(property.Value));
                    }
                    return jsonClass;
                case JsonValueKind.Array:
                    JSONArray jsonArray = new JSONArray();
                    foreach (JsonElement item in element.EnumerateArray()) {
                        jsonArray.Add(FromElement(item));
                    }
                    return jsonArray;
                case JsonValueKind.String:
                    return new JSONData(element.GetString());
                default:
                    // numbers, true, false and null keep their literal text
                    return new JSONData(element.GetRawText());
            }
        }

        public static bool operator ==(JSONNode node, object other) {
            if (other == null && node is JSONLazyCreator) {
                return true;
            }
            return ReferenceEquals(node, other);
        }

        public static bool operator !=(JSONNode node, object other) {
            return !(node == other);
        }

        public override bool Equals(object other) {
            return this == other;
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// JSONClass keeps the base Count of 0 here, while SimpleJSON's JSONClass counts its keys.
    /// </summary>
    public class JSONClass : JSONNode {
        private Dictionary<string, JSONNode> items = new Dictionary<string, JSONNode>();

        public override JSONNode this[string key] {
            get {
                JSONNode item;
                return items.TryGetValue(key, out item) ? item : new JSONLazyCreator();
            }
        }

        internal void Set(string key, JSONNode item) {
            items[key] = item;
        }
    }

    public class JSONArray : JSONNode {
        private List<JSONNode> items = new List<JSONNode>();

        public override JSONNode this[int index] {
            get {
                if (index < 0 || index >= items.Count) {
                    return new JSONLazyCreator();
                }
                return items[index];
            }
        }

        public override int Count {
            get { return items.Count; }
        }

        internal void Add(JSONNode item) {
            items.Add(item);
        }
    }

    public class JSONData : JSONNode {
        private string data;

        public JSONData(string data) {
            this.data = data;
        }

        public override string Value {
            get { return data; }
        }
    }

    // What a missing key or index gives: equal to null, empty Value, and missing again when indexed.
    public class JSONLazyCreator : JSONNode {
    }
}
