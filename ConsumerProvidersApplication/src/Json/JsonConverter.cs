/*
 * Static wrapper that forwards to the string Deserialize extension and its web-default options.
 */
namespace Consumer.Core.Json
{
    public static class JsonConverter
    {
        public static T Deserialize<T>(string json)
        {
            return json.Deserialize<T>();
        }
    }
}
