/*
 * Turns raw JSON text from the platform into ApiResponse envelopes or plain types, using one
 * shared set of serializer options. Deserialize binds data to a known type, and DeserializeT
 * parses with no envelope. DeserializeDynamic rebuilds an untyped data field as dictionaries,
 * arrays, strings, doubles and booleans, so no JsonElement stays tied to a disposed document. Each
 * method turns a JsonException into an ApiResponseException that keeps the original as its inner
 * exception.
 */
using DeliveryIntegration.Service.Didi.Models;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Didi.Utils
{
    public static class ApiResponseHelper
    {
        /// <summary>
        /// Shared by every method. Case-insensitive matching lets a key such as "data" bind to
        /// Data, and the enum converter reads enum values written as names as well as numbers.
        /// </summary>
        private static readonly JsonSerializerOptions _options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            Converters = { new JsonStringEnumConverter() }
        };

        /// <summary>
        /// Deserializa a resposta com "data" tipado como T
        /// </summary>
        public static ApiResponse<T> Deserialize<T>(string json)
        {
            // Only JsonException is wrapped; other exceptions, such as ArgumentNullException for a
            // null string, reach the caller unchanged.
            try
            {
                return JsonSerializer.Deserialize<ApiResponse<T>>(json, _options);
            }
            catch (JsonException ex)
            {
                throw new ApiResponseException("Failed to deserialize API response", ex);
            }
        }

        /// <summary>
        /// Deserializa quando "data" é object/array (tipagem dinâmica real)
        /// </summary>
        public static ApiResponse<object> DeserializeDynamic(string json)
        {
            try
            {
                // Primeiro deserializa com object para verificar a estrutura
                using var doc = JsonDocument.Parse(json);
                // The document is disposed when this scope ends, which is why data is converted
                // into plain objects before anything is returned.
                var rootElement = doc.RootElement;

                // Verifica se contém data
                if (!rootElement.TryGetProperty("data", out var dataElement))
                {
                    // Reached only when there is no exact lowercase "data" key, since
                    // TryGetProperty is case-sensitive. A key such as "Data" is then bound by the
                    // case-insensitive options and left as a JsonElement.
                    return JsonSerializer.Deserialize<ApiResponse<object>>(json, _options);
                }

                // Processa o campo data para evitar JsonElement
                object processedData = dataElement.ValueKind switch
                {
                    JsonValueKind.Object => ToPlainObject(dataElement),
                    JsonValueKind.Array => ToPlainObject(dataElement),
                    JsonValueKind.String => dataElement.GetString(),
                    JsonValueKind.Number => dataElement.GetDouble(),
                    JsonValueKind.True => dataElement.GetBoolean(),
                    JsonValueKind.False => dataElement.GetBoolean(),
                    JsonValueKind.Null => null,
                    _ => null
                };

                // Deserializa a resposta base
                var response = JsonSerializer.Deserialize<ApiResponse<object>>(json, _options);

                // Substitui o campo data pelo tipo processado
                response.Data = processedData;

                // Data now holds the converted value instead of the JsonElement the serializer had
                // put there. For example, {"data":{"n":[1,"a"]}} gives a Dictionary whose "n"
                // entry is object[] {1.0, "a"}.
                return response;
            }
            catch (JsonException ex)
            {
                throw new ApiResponseException("Failed to deserialize dynamic API response", ex);
            }
        }

        /// <summary>
        /// Converts recursively. Objects become Dictionary&lt;string, object&gt;, and a repeated
        /// key keeps its last value. Arrays become object[]. Every number becomes a double, so 3
        /// becomes 3.0 and integers past 2^53 are rounded. Null and undefined become null.
        /// </summary>
        private static object ToPlainObject(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    var dict = new Dictionary<string, object>();
                    foreach (var property in element.EnumerateObject())
                        dict[property.Name] = ToPlainObject(property.Value);
                    return dict;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (var item in element.EnumerateArray())
                        list.Add(ToPlainObject(item));
                    return list.ToArray();
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    return element.GetDouble();
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return element.GetBoolean();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Parses the whole text as T with no envelope around it, using the same options and the
        /// same exception wrapping as Deserialize.
        /// </summary>
        public static T DeserializeT<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, _options);
            }
            catch (JsonException ex)
            {
                throw new ApiResponseException("Failed to deserialize API response", ex);
            }
        }
    }

    /// <summary>
    /// Raised only for parse failures in this helper; the inner JsonException keeps its path and
    /// position details.
    /// </summary>
    public class ApiResponseException : Exception
    {
        public ApiResponseException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
