/*
 * Conversions that never throw on bad input. Null, an empty string or a failed or overflowing
 * conversion gives null from the OrNull methods, and 0 from the plain ones. Because of that, a
 * real 0 and a failure look the same to callers of ToInt32, ToInt64 and ToDecimal.
 */
using System;

namespace DeliveryIntegration.Infra.CrossCutting.ExtensionMethods
{
    /// <summary>
    /// Conversões tolerantes: nulo ou falha na conversão dá nulo (OrNull) ou zero.
    /// </summary>
    public static class ConvertExtensions
    {
        public static int? ToInt32OrNull(this object value)
        {
            // The empty string is caught here, before Convert sees it; whitespace such as " "
            // still reaches Convert, which throws, and the catch returns null.
            if (value.IsNull() || (value as string) == string.Empty) return null;
            try
            {
                // Convert rounds fractional numbers to the nearest even integer: 2.5 gives 2 and
                // 3.5 gives 4. The text "2.5" throws and yields null.
                return Convert.ToInt32(value);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static int ToInt32(this object value) => value.ToInt32OrNull() ?? 0;

        public static long? ToInt64OrNull(this object value)
        {
            if (value.IsNull() || (value as string) == string.Empty) return null;
            try
            {
                return Convert.ToInt64(value);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static long ToInt64(this object value) => value.ToInt64OrNull() ?? 0;

        public static DateTime? ToDateTimeOrNull(this object value)
        {
            try
            {
                // The cast to DateTime? gives both branches of the conditional one type.
                return value.IsNull() || (value as string) == string.Empty ? null : (DateTime?)Convert.ToDateTime(value);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Lê "True"/"False" (como bool.ToString grava) e números (0 é falso).
        /// </summary>
        public static bool? ToBooleanOrNull(this object value)
        {
            if (value.IsNull()) return null;
            // bool.TryParse ignores case, so "true" and "FALSE" also parse. Any other text falls
            // through to ToInt32, which gives 0 for "abc", so non-numeric text reads as false.
            // Only a null input gives null.
            if (bool.TryParse(value.ToString(), out var b)) return b;
            return value.ToInt32() != 0;
        }

        public static decimal? ToDecimalRound(this object value, int casas)
        {
            if (value.IsNull()) return null;
            try
            {
                // Math.Round rounds half to even by default: 2.345 at 2 places gives 2.34.
                return Math.Round(Convert.ToDecimal(value), casas);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 28 is the largest scale a decimal holds, so this rounding leaves the value unchanged.
        /// </summary>
        public static decimal ToDecimal(this object value) => value.ToDecimalRound(28) ?? 0;

        /// <summary>
        /// Segundos desde 1970-01-01 UTC, em hora local.
        /// </summary>
        public static DateTime UnixTimeStampToDateTime(this long unixTimeStamp) => DateTimeOffset.FromUnixTimeSeconds(unixTimeStamp).LocalDateTime;
    }
}
