// Stand-in for Facebook.MiniJSON (the small JSON reader and writer shipped with the Facebook SDK), over Newtonsoft.Json.
// As MiniJSON does, Deserialize gives plain values: Dictionary<string, object>, List<object>, long, double, bool,
// string and null (null for text that is not JSON); Serialize writes dictionaries, lists and plain values.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Facebook.MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try { return Plain(JToken.Parse(json)); }
            catch (JsonReaderException) { return null; }
        }

        public static string Serialize(object obj) => JsonConvert.SerializeObject(obj);

        static object Plain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    return ((JObject)token).Properties().ToDictionary(p => p.Name, p => Plain(p.Value));
                case JTokenType.Array:
                    return token.Select(Plain).ToList();
                case JTokenType.Integer:
                    return token.Value<long>();
                case JTokenType.Float:
                    return token.Value<double>();
                case JTokenType.Boolean:
                    return token.Value<bool>();
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    return token.ToString();
            }
        }
    }
}
