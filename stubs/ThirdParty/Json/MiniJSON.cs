// MiniJSON stand-in over Newtonsoft.Json: Deserialize gives Dictionary<string,object> / List<object> / long / double / string / bool / null like the original; Serialize writes JSON.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json) { return json == null ? null : plain(JsonText.Parse(json)); }
        public static string Serialize(object obj) { return JsonConvert.SerializeObject(obj); }

        static object plain(JToken t)
        {
            switch (t)
            {
                case JObject o: return o.Properties().ToDictionary(p => p.Name, p => plain(p.Value));
                case JArray a: return a.Select(plain).ToList();
                case JValue v when v.Type == JTokenType.Integer: return System.Convert.ToInt64(v.Value);
                case JValue v when v.Type == JTokenType.Float: return System.Convert.ToDouble(v.Value);
                default: return ((JValue)t).Value;
            }
        }
    }
}
