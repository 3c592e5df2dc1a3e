// Stand-in for SimpleJson's static SimpleJson class; parsing and writing are handed on to System.Text.Json.
using System.Linq;
using System.Text.Json;

namespace SimpleJson
{
    public static class SimpleJson
    {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

        // Objects become JsonObject, arrays List<object>, numbers long or double.
        public static object DeserializeObject(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return ToValue(doc.RootElement);
            }
        }

        public static T DeserializeObject<T>(string json)
        {
            return typeof(T) == typeof(JsonObject) ? (T)DeserializeObject(json) : JsonSerializer.Deserialize<T>(json, Options);
        }

        public static string SerializeObject(object json)
        {
            return JsonSerializer.Serialize(json, Options);
        }

        static object ToValue(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JsonObject obj = new JsonObject();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        obj[p.Name] = ToValue(p.Value);
                    }
                    return obj;
                case JsonValueKind.Array:
                    // Arrays come back as a plain List<object>; SimpleJson gives its own JsonArray
                    // type, so a cast of this value to JsonArray fails.
                    return e.EnumerateArray().Select(ToValue).ToList();
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    return e.TryGetInt64(out long l) ? l : (object)e.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }
    }
}
