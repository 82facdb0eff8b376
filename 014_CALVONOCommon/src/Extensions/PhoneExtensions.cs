/*
 * Checks whether text has a mobile phone format.
 */
using System.Text.RegularExpressions;

namespace CALVONO.Common.Extensions
{
    public static class PhoneExtensions
    {
        public static bool ValidarCelular(this string phone)
        {
            bool result = false;

            if (string.IsNullOrEmpty(phone))
                return result;

            // Needs two area-code digits from 1 to 9 with optional parentheses, one space, a 9,
            // four digits, an optional hyphen and four digits. "(11) 91234-5678" matches, but
            // "11912345678" does not.
            result = Regex.IsMatch(phone, @"^\(?[1-9]{2}\)? 9[0-9]{4}\-?[0-9]{4}$");

            return result;
        }
    }
}
