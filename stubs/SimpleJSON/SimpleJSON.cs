// Small working replacement for the SimpleJSON parser; System.Text.Json does the parsing. A key
// or index that is not there gives a node that equals null and whose Value is "".
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JsonElement element;
        readonly bool missing;

        JSONNode(JsonElement element, bool missing) { this.element = element; this.missing = missing; }

        /// <summary>
        /// Text that is not strict JSON makes System.Text.Json throw here; SimpleJSON's own parser
        /// is looser and accepts, for instance, single-quoted strings.
        /// </summary>
        public static JSONNode Parse(string json)
        {
            using (var doc = JsonDocument.Parse(json)) return new JSONNode(doc.RootElement.Clone(), false);
        }

        static readonly JSONNode Missing = new JSONNode(default, true);

        public JSONNode this[string key] =>
            !missing && element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out var child) ? new JSONNode(child, false) : Missing;

        public JSONNode this[int index] =>
            !missing && element.ValueKind == JsonValueKind.Array && index >= 0 && index < element.GetArrayLength() ? new JSONNode(element[index], false) : Missing;

        /// <summary>A string's text, or a number's or a boolean's as written; "" for anything else.</summary>
        public string Value
        {
            get
            {
                if (missing) return "";
                switch (element.ValueKind)
                {
                    case JsonValueKind.String: return element.GetString();
                    case JsonValueKind.Number:
                    case JsonValueKind.True:
                    case JsonValueKind.False: return element.GetRawText();
                    default: return "";
                }
            }
        }

        public IEnumerable<JSONNode> Childs
        {
            get
            {
                if (missing) return Enumerable.Empty<JSONNode>();
                if (element.ValueKind == JsonValueKind.Array) return element.EnumerateArray().Select(e => new JSONNode(e, false)).ToList();
                if (element.ValueKind == JsonValueKind.Object) return element.EnumerateObject().Select(p => new JSONNode(p.Value, false)).ToList();
                return Enumerable.Empty<JSONNode>();
            }
        }

        public static bool operator ==(JSONNode a, object b)
        {
            if (b == null) return ReferenceEquals(a, null) || a.missing;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(JSONNode a, object b) => !(a == b);
        public override bool Equals(object obj) => this == obj;
        public override int GetHashCode() => base.GetHashCode();
    }
}
