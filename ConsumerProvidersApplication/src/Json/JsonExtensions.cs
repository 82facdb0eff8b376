/*
 * JSON helpers using System.Text.Json web defaults: camelCase names and case-insensitive reading.
 * ToJson serializes by the runtime type, so derived-class properties are written, and a null value
 * gives "null".
 */
using System.Text.Json;

namespace Consumer.Core.Json
{
    public static class JsonExtensions
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions(JsonSerializerDefaults.Web);

        public static string ToJson(this object value)
        {
            return JsonSerializer.Serialize(value, value?.GetType() ?? typeof(object), Options);
        }

        public static T Deserialize<T>(this string json)
        {
            return JsonSerializer.Deserialize<T>(json, Options);
        }
    }
}
