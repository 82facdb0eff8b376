/*
 * Turns each key/value pair into a "key=value" string, which is then joined with the environment
 * newline or sent as an array to FormatarQueryString.
 */
using System.Collections.Generic;
using System.Linq;

namespace DeliveryIntegration.Infra.CrossCutting.ExtensionMethods
{
    public static class CollectionExtensions
    {
        public static IEnumerable<string> ToEnumerable(this KeyValuePair<string, string>[] self)
        {
            // Pairs are kept in array order and nothing is escaped, so a key "a" with value "b c"
            // becomes "a=b c".
            return self.Select(r => $"{r.Key}={r.Value}");
        }

        public static string ToStringNewLines(this KeyValuePair<string, string>[] self)
        {
            var chavesValores = self.ToEnumerable();
            return string.Join(System.Environment.NewLine, chavesValores);
        }

        public static string GetQueryString(this KeyValuePair<string, string>[] self)
        {
            return self.ToEnumerable().ToArray().FormatarQueryString();
        }
    }
}
