// Stand-in for the MiniJSON plug-in: hands on to Newtonsoft.Json and gives back MiniJSON's shapes.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
    /// <summary>
    /// Deserialize gives Dictionary&lt;string, object&gt;, List&lt;object&gt;, long, double, bool,
    /// string or null (also null for text that is not JSON); Serialize writes dictionaries
    /// (Hashtable too), lists, numbers, enums (as numbers), bools and strings.
    /// </summary>
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null)
                return null;
            try
            {
                using (JsonTextReader reader = new JsonTextReader(new StringReader(json)))
                {
                    reader.DateParseHandling = DateParseHandling.None;
                    reader.FloatParseHandling = FloatParseHandling.Double;
                    return ToMini(JToken.ReadFrom(reader));
                }
            }
            catch (JsonReaderException)
            {
                return null;
            }
        }

        public static string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        static object ToMini(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    Dictionary<string, object> dic = new Dictionary<string, object>();
                    foreach (JProperty p in ((JObject)token).Properties())
                        dic[p.Name] = ToMini(p.Value);
                    return dic;
                case JTokenType.Array:
                    List<object> list = new List<object>();
                    foreach (JToken item in (JArray)token)
                        list.Add(ToMini(item));
                    return list;
                case JTokenType.Integer:
                    object v = ((JValue)token).Value;
                    return v is long ? v : (object)(double)token;
                case JTokenType.Float:
                    return (double)token;
                case JTokenType.Boolean:
                    return (bool)token;
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    return (string)token;
            }
        }
    }
}
