// Game-server stand-in: JSON parsing that keeps date-like strings as strings.
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class Json
    {
        public static JObject Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return new JObject();
            using (var reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None })
                return JToken.ReadFrom(reader) as JObject ?? new JObject();
        }

        /// <summary>The usual reply header {error:false, code:200}.</summary>
        public static JObject Ok()
        {
            return new JObject { ["error"] = false, ["code"] = 200 };
        }

        public static JObject Error(int code, string msg = "")
        {
            return new JObject { ["error"] = true, ["code"] = code, ["msg"] = msg };
        }

        public static string Str(JObject o, string key)
        {
            var t = o[key];
            return t == null || t.Type == JTokenType.Null ? "" : t.ToString();
        }
    }
}
