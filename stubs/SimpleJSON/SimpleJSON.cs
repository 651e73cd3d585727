// Stand-in for the SimpleJSON library (its old JSONClass API) that the game uses for the saved player data and the experiments; the text is parsed by System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace SimpleJSON {
    public static class JSON {
        public static JSONNode Parse(string text) {
            return JSONNode.Parse(text);
        }
    }

    public abstract class JSONNode {
        // A missing key or index gives a JSONLazyCreator, which compares equal to null.
        public virtual JSONNode this[string key] {
            get { return new JSONLazyCreator(); }
            set { }
        }

        public virtual JSONNode this[int index] {
            get { return new JSONLazyCreator(); }
        }

        // The text of a value ("5", "true", "abc"); empty for objects, arrays and missing nodes.
        public virtual string Value {
            get { return string.Empty; }
        }

        public virtual int Count {
            get { return 0; }
        }

        public virtual List<string> GetKeys() {
            return new List<string>();
        }

        /// <summary>
        /// This property is read-only here, as is Value, while in the library these can also be set
        /// and AsFloat and AsDouble exist too.
        /// </summary>
        public int AsInt {
            get {
                int result;
                return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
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

        public JSONClass AsObject {
            get { return this as JSONClass; }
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
                        jsonClass[property.Name] = FromElement(property.Value);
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

        internal abstract void WriteTo(StringBuilder builder);

        public override string ToString() {
            StringBuilder builder = new StringBuilder();
            WriteTo(builder);
            return builder.ToString();
        }

        internal static void WriteString(StringBuilder builder, string text) {
            builder.Append('"');
            foreach (char character in text) {
                switch (character) {
                    case '"': builder.Append("\\\""); break;
                    case '\\': builder.Append("\\\\"); break;
                    case '\n': builder.Append("\\n"); break;
                    case '\r': builder.Append("\\r"); break;
                    case '\t': builder.Append("\\t"); break;
                    case '\b': builder.Append("\\b"); break;
                    case '\f': builder.Append("\\f"); break;
                    default:
                        if (character < ' ') {
                            builder.Append("\\u").Append(((int)character).ToString("x4"));
                        }
                        else {
                            builder.Append(character);
                        }
                        break;
                }
            }
            builder.Append('"');
        }

        public static implicit operator JSONNode(string text) {
            return new JSONData(text);
        }

        public static implicit operator string(JSONNode node) {
            return (node == null) ? null : node.Value;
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

    public class JSONClass : JSONNode, IEnumerable<KeyValuePair<string, JSONNode>> {
        private Dictionary<string, JSONNode> items = new Dictionary<string, JSONNode>();

        /// <summary>
        /// This stub has no index by position on an object, so jsonClass[0] gives a missing node,
        /// while the library returns the value at that position.
        /// </summary>
        public override JSONNode this[string key] {
            get {
                JSONNode item;
                return items.TryGetValue(key, out item) ? item : new JSONLazyCreator();
            }
            set { items[key] = value; }
        }

        public override int Count {
            get { return items.Count; }
        }

        public override List<string> GetKeys() {
            return new List<string>(items.Keys);
        }

        public IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator() {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        internal override void WriteTo(StringBuilder builder) {
            builder.Append('{');
            bool first = true;
            foreach (KeyValuePair<string, JSONNode> pair in items) {
                if (!first) {
                    builder.Append(',');
                }
                first = false;
                WriteString(builder, pair.Key);
                builder.Append(':');
                pair.Value.WriteTo(builder);
            }
            builder.Append('}');
        }
    }

    public class JSONArray : JSONNode, IEnumerable<JSONNode> {
        private List<JSONNode> items = new List<JSONNode>();

        // Setting any key on an array appends the value.
        public override JSONNode this[string key] {
            get { return new JSONLazyCreator(); }
            set { items.Add(value); }
        }

        /// <summary>
        /// There is no setter here, while the library's array setter replaces the item at an index
        /// in range and appends otherwise.
        /// </summary>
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

        public void Add(JSONNode item) {
            items.Add(item);
        }

        public IEnumerator<JSONNode> GetEnumerator() {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        internal override void WriteTo(StringBuilder builder) {
            builder.Append('[');
            for (int i = 0; i < items.Count; i++) {
                if (i > 0) {
                    builder.Append(',');
                }
                items[i].WriteTo(builder);
            }
            builder.Append(']');
        }
    }

    // A value; written back as a JSON string, as the old library did.
    public class JSONData : JSONNode {
        private string data;

        public JSONData(string data) {
            this.data = data;
        }

        public override string Value {
            get { return data; }
        }

        internal override void WriteTo(StringBuilder builder) {
            WriteString(builder, data);
        }
    }

    // What a missing key or index gives: equal to null, empty Value, and missing again when indexed.
    public class JSONLazyCreator : JSONNode {
        /// <summary>
        /// Assigning to a missing node is dropped in this stub, so node["a"]["b"] = x does nothing
        /// when "a" is absent, while the library's lazy creator then adds a new object to the
        /// parent.
        /// </summary>
        internal override void WriteTo(StringBuilder builder) {
        }
    }
}
