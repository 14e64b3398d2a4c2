// JSONObject (the Unity Asset Store JSON library) stand-in over Newtonsoft.Json: parses a text, reads fields and lists, prints back to JSON.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class JSONObject
{
    readonly JToken m_token;
    JSONObject(JToken token) { m_token = token; }

    //! Empty or broken text gives a null object, as the library does.
    public static JSONObject Create(string text) { return new JSONObject(JsonText.Parse(text)); }
    public bool HasField(string name) { return m_token is JObject o && o.ContainsKey(name); }
    public JSONObject GetField(string name) { return m_token is JObject o && o.TryGetValue(name, out JToken v) ? new JSONObject(v) : null; }
    public void GetField(ref int field, string name) { if (GetField(name)?.m_token is JValue v && v.Value != null) field = v.Value<int>(); }
    public void GetField(ref string field, string name) { if (GetField(name)?.m_token is JValue v && v.Value != null) field = v.Value<string>(); }
    //! The values of an object, or the items of an array.
    public List<JSONObject> list { get { return m_token is JObject o ? o.Properties().Select(p => new JSONObject(p.Value)).ToList() : m_token is JArray a ? a.Select(t => new JSONObject(t)).ToList() : null; } }
    public override string ToString() { return m_token.ToString(Formatting.None); }
}

static class JsonText
{
    //! Dates stay strings, as in the original JSON libraries.
    internal static JToken Parse(string text)
    {
        if (string.IsNullOrEmpty(text)) return JValue.CreateNull();
        try
        {
            using (var reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None }) return JToken.ReadFrom(reader);
        }
        catch (JsonException) { return JValue.CreateNull(); }
    }
}
