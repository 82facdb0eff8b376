/*
 * Maps enum values to and from the text of their DescriptionAttribute using reflection. It also
 * converts loosely typed values, such as database reads that may be DBNull, into nullable enums.
 * FromDescription calls HasFromDescription first, so the later lookup runs only when a match
 * exists.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace CALVONO.Common.Extensions
{
    public static class EnumExtensions
    {
        public static string ToDescription<TEnum>(this TEnum enumerator) where TEnum : System.Enum, System.IConvertible
        {
            // Looks up the field named by the value's ToString and reads its DescriptionAttribute.
            // A member without a description gives an empty string.
            var description = (enumerator.GetType()
                                         .GetField(enumerator.ToString())
                                         .GetCustomAttributes(false)
                                         .SingleOrDefault(attr => attr.GetType() == typeof(DescriptionAttribute))
                                as DescriptionAttribute)?.Description;
            return description ?? string.Empty;
        }

        public static bool HasFromDescription<TEnum>(this string description)
            where TEnum : System.Enum, System.IConvertible
        {
            // The match ignores case because both sides are lowered. Fields without the attribute
            // have a null description and never match.
            return typeof(TEnum).GetFields()
                                   .Select(f => new 
                                   {
                                       Field = f, 
                                       Attribute = Attribute.GetCustomAttribute(f, typeof(DescriptionAttribute)) as DescriptionAttribute
                                   })
                                   .Any(x => x.Attribute?.Description.ToLower() == description.ToLower());
        }

        public static TEnum FromDescription<TEnum>(this string description)
            where TEnum : System.Enum, System.IConvertible
        {
            // Unknown text returns default(TEnum), the zero value. That result cannot be told
            // apart from a real member whose value is 0.
            if (!HasFromDescription<TEnum>(description))
            {
                return default(TEnum);
            }

            // When several members share a description, the first matching field wins.
            // GetValue(null) reads the static enum field.
            return (TEnum)typeof(TEnum).GetFields()
                                   .Select(f => new
                                   {
                                       Field = f,
                                       Attribute = Attribute.GetCustomAttribute(f, typeof(DescriptionAttribute)) as DescriptionAttribute
                                   })
                                   .FirstOrDefault(x => x.Attribute?.Description.ToLower() == description.ToLower())
                                   .Field.GetValue(null);
        }

        public static TEnum? ToEnumOrNull<TEnum>(this object value) where TEnum : struct, System.Enum
        {
            // Both null and DBNull.Value give null.
            if (value == null || value == DBNull.Value)
            {
                return default;
            }
            if (value is TEnum enumValue)
            {
                return enumValue;
            }
            try
            {
                // Numeric text is parsed as a short and accepted only when it is a defined value.
                // Numeric text that is not defined falls through to Enum.TryParse.
                if (short.TryParse(value.ToString(), out var shortValue)
                    && System.Enum.IsDefined(typeof(TEnum), System.Enum.ToObject(typeof(TEnum), shortValue)))
                {
                    // Enum.ToObject converts the short to the enum's own underlying type.
                    return (TEnum)System.Enum.ToObject(typeof(TEnum), shortValue);
                }
                // Parses member names with case ignored.
                if (System.Enum.TryParse(value.ToString(), true, out TEnum parsedEnum))
                {
                    return parsedEnum;
                }
            }
            catch { return default; }
            // Any other input gives null, and exceptions raised during conversion also give null.
            return default;
        }
    }
}
