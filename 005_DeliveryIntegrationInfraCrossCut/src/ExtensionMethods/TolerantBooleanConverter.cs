/*
 * Reads JSON booleans leniently for System.Text.Json: true and false tokens pass through, strings
 * and numbers are mapped to a bool, and null or any other token gives false. Writing always emits
 * a plain JSON boolean, so a value read from "sim" or 1 is written back as true. Both read option
 * sets in JsonExtensions register it next to TolerantStringConverter.
 */
using System;
using System.Diagnostics;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Infra.CrossCutting.ExtensionMethods
{
    public class TolerantBooleanConverter : JsonConverter<bool>
    {
        public override bool Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            switch (reader.TokenType)
            {
                case JsonTokenType.True:
                    return true;

                case JsonTokenType.False:
                    return false;

                case JsonTokenType.String:
                    {
                        var texto = reader.GetString();

                        // “true” / “false” (case-insensitive)
                        if (bool.TryParse(texto, out var b))
                            return b;

                        // “1” / “0”, “sim” / “não”, “yes” / “no”
                        if (texto == "1" ||
                            string.Equals(texto, "yes", StringComparison.OrdinalIgnoreCase) ||
                            string.Equals(texto, "sim", StringComparison.OrdinalIgnoreCase))
                            return true;
                        // Numeric text other than exactly "1" or "0", such as "2", is not matched
                        // here and ends up at the warning below.
                        if (texto == "0" ||
                            string.Equals(texto, "no", StringComparison.OrdinalIgnoreCase) ||
                            string.Equals(texto, "não", StringComparison.OrdinalIgnoreCase))
                            return false;

                        // Unrecognized text, including an empty string, is logged through Trace
                        // and read as false instead of throwing.
                        Trace.TraceWarning($"{nameof(TolerantBooleanConverter)}: valor de string não reconhecido '{texto}', assumindo false.");
                        return false;
                    }

                case JsonTokenType.Number:
                    {
                        // converte qualquer número inteiro ou decimal para bool: zero → false, diferente → true
                        if (reader.TryGetInt64(out var i))
                            return i != 0L;
                        // A number like 0.5 fails TryGetInt64, is read as a decimal and gives
                        // true.
                        var d = reader.GetDecimal();
                        return d != 0m;
                    }

                case JsonTokenType.Null:
                    // null → false
                    return false;

                default:
                    // fallback universal
                    return false;
            }

        }

        public override void Write(Utf8JsonWriter writer, bool value, JsonSerializerOptions options)
        {
            writer.WriteBooleanValue(value);
        }
    }
}
