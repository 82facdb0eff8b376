/*
 * Converts integers to and from hexadecimal text.
 */
using System;
using System.Globalization;

namespace CALVONO.Common.Extensions
{
    public static class HexaExtensions
    {
        /// <summary>
        /// Uppercase with no padding: 255 gives "0xFF".
        /// </summary>
        public static string ToHex(this int value)
            => $"0x{value:X}";

        /// <summary>
        /// Strips an optional "0x" prefix and "h" suffix in any case: "0x1Fh" gives 31. Invalid
        /// text makes int.Parse throw.
        /// </summary>
        public static int FromHex(this string value)
        {
            if (value.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                value = value.Substring(2);
            }

            if (value.EndsWith("h", StringComparison.OrdinalIgnoreCase))
            {
                value = value.Substring(0, value.Length - 1);
            }

            return int.Parse(value, NumberStyles.HexNumber);
        }
    }
}
