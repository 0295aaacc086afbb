// Library stand-in: SimpleJson's JsonObject, JsonArray and (de)serializer; parsing is handed to Newtonsoft.Json.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJson
{
    public class JsonObject : IDictionary<string, object>
    {
        private readonly Dictionary<string, object> _members = new Dictionary<string, object>();

        public object this[string key]
        {
            get { return _members[key]; }
            set { _members[key] = value; }
        }

        public ICollection<string> Keys { get { return _members.Keys; } }
        public ICollection<object> Values { get { return _members.Values; } }
        public int Count { get { return _members.Count; } }
        public bool IsReadOnly { get { return false; } }

        public void Add(string key, object value) { _members.Add(key, value); }
        public bool ContainsKey(string key) { return _members.ContainsKey(key); }
        public bool Remove(string key) { return _members.Remove(key); }
        public bool TryGetValue(string key, out object value) { return _members.TryGetValue(key, out value); }

        void ICollection<KeyValuePair<string, object>>.Clear() { _members.Clear(); }
        void ICollection<KeyValuePair<string, object>>.Add(KeyValuePair<string, object> item) { _members.Add(item.Key, item.Value); }
        bool ICollection<KeyValuePair<string, object>>.Contains(KeyValuePair<string, object> item) { return ((ICollection<KeyValuePair<string, object>>)_members).Contains(item); }
        void ICollection<KeyValuePair<string, object>>.CopyTo(KeyValuePair<string, object>[] array, int index) { ((ICollection<KeyValuePair<string, object>>)_members).CopyTo(array, index); }
        bool ICollection<KeyValuePair<string, object>>.Remove(KeyValuePair<string, object> item) { return ((ICollection<KeyValuePair<string, object>>)_members).Remove(item); }
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() { return _members.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _members.GetEnumerator(); }

        /// <summary>The JSON text of the object (bools as true/false).</summary>
        public override string ToString() { return SimpleJson.SerializeObject(this); }
    }

    public class JsonArray : List<object>
    {
        public override string ToString() { return SimpleJson.SerializeObject(this); }
    }

    public static class SimpleJson
    {
        /// <summary>JSON text → JsonObject, JsonArray or a primitive (long, double, bool, string, null).</summary>
        public static object DeserializeObject(string json)
        {
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
                return Convert(JToken.ReadFrom(reader));
        }

        /// <summary>
        /// This is internal in this stub, while SimpleJson's own SerializeObject is public, so
        /// callers outside the stub cannot use it.
        /// </summary>
        internal static string SerializeObject(object json)
        {
            return JsonConvert.SerializeObject(json);
        }

        private static object Convert(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    var obj = new JsonObject();
                    foreach (var p in (JObject)token)
                        obj[p.Key] = Convert(p.Value);
                    return obj;
                case JTokenType.Array:
                    var array = new JsonArray();
                    foreach (var item in (JArray)token)
                        array.Add(Convert(item));
                    return array;
                case JTokenType.Integer:
                    var v = ((JValue)token).Value;
                    return v is System.Numerics.BigInteger ? (object)(double)(System.Numerics.BigInteger)v : System.Convert.ToInt64(v);
                case JTokenType.Float:
                    return System.Convert.ToDouble(((JValue)token).Value);
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    return ((JValue)token).Value;
            }
        }
    }
}
