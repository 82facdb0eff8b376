using System;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Infra.CrossCutting.ExtensionMethods
{
    /// <summary>
    /// Conversor tolerante que aceita texto, true/false ou números, convertendo-os em string
    /// </summary>
    public class TolerantStringConverter : JsonConverter<string>
    {
        /// <summary>
        /// Every JSON value type gives a string, so a field whose type changes between payloads
        /// still binds.
        /// </summary>
        public override string Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            switch (reader.TokenType)
            {
                case JsonTokenType.String:
                    // já é texto, devolve direto
                    return reader.GetString();

                case JsonTokenType.True:
                    return "true";

                case JsonTokenType.False:
                    return "false";

                // Number text is turned into a canonical form. For example 1.50 becomes "1.50" by
                // way of decimal, but 1e2 becomes "100".
                case JsonTokenType.Number:
                    // aqui pode vir 0 ou 1 (inteiro ou decimal)
                    if (reader.TryGetInt64(out var l))
                        return l.ToString(CultureInfo.InvariantCulture);

                    // se não for inteiro, devolve decimal como string
                    var d = reader.GetDecimal();
                    return d.ToString(CultureInfo.InvariantCulture);

                case JsonTokenType.Null:
                    return null;

                default:
                    // fallback: converte qualquer outro objeto/array em seu texto bruto
                    using (var doc = JsonDocument.ParseValue(ref reader))
                    {
                        return doc.RootElement.GetRawText();
                    }
            }
        }

        /// <summary>
        /// Always writes a JSON string, so values read from numbers or booleans go back out quoted.
        /// </summary>
        public override void Write(Utf8JsonWriter writer, string value, JsonSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNullValue();
            }
            else
            {
                // escreve sempre como string (sem valor de bool/número)
                writer.WriteStringValue(value);
            }
        }
    }
}
