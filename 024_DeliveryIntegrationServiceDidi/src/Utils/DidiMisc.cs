/*
 * Computes a request signature. Parameters are sorted by key, written as key=value pairs joined
 * with "&", and the app secret is appended. The result is hashed with MD5 into 32 lowercase hex
 * characters. Nested dictionaries and object sequences contribute only the word Array, so their
 * contents never affect the signature.
 */
using DeliveryIntegration.Domain.Models.Responses;
using DeliveryIntegration.Service.Didi.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace DeliveryIntegration.Service.Didi.Utils
{
    public static class DidiMisc
    {
        private static string appSecret = "<APP_SECRET>";

        //CreateSign
        public static string CreateSign(Dictionary<string, object> param)
        {
            // OrderBy on string keys uses the default comparer, which is culture-sensitive rather
            // than ordinal.
            var sortedDictionary = param.OrderBy(kvp => kvp.Key).ToList();
            List<string> signParams = new List<string>();
            foreach (var kvp in sortedDictionary)
            {
                string key = kvp.Key;
                object value = kvp.Value;

                // A string is an IEnumerable<char>, not an IEnumerable<object>, so string values
                // are written as text and not as Array.
                if (value is IDictionary<string, object> || value is IEnumerable<object>)
                {
                    signParams.Add(key + "=Array");
                }
                else
                {
                    // A null value formats as empty text, giving "key=".
                    signParams.Add(string.Format("{0}={1}", key, value));
                }
            }

            // Example: {b:2, a:"x"} becomes "a=x&b=2", followed directly by the secret with no
            // separator.
            string sign = string.Join("&", signParams) + appSecret;

            string md5Hash = null;
            using (MD5 md5 = MD5.Create())
            {
                byte[] inputBytes = Encoding.UTF8.GetBytes(sign);
                byte[] hashBytes = md5.ComputeHash(inputBytes);
                // BitConverter yields pairs like "9F-0A"; removing the dashes and lowering the
                // case gives "9f0a".
                md5Hash = BitConverter.ToString(hashBytes).Replace("-", "").ToLowerInvariant();
            }

            return md5Hash;
        }
    }
}
