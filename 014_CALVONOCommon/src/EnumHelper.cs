/*
 * Converts between enum values and display text by reflecting over DescriptionAttribute.
 * GetDescription and GetLocalizedDescription turn a value into text, and
 * GetEnumValueFromDescription turns text back into a value. GetEnumNamesAndDescriptions lists
 * every member as a name/text pair. A member without the attribute is represented by its own name
 * in every direction, so the methods agree on that fallback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace CALVONO.Common {
    public static class EnumHelper {
        /// <summary>
        /// Get the name values for the passed in enum.
        /// </summary>
        /// <param name="enumerationValue"></param>
        public static string GetDescription<T>(this T enumerationValue)
            where T : struct {
            // The struct constraint still admits any value type, so the enum check runs at run
            // time and throws ArgumentException for non-enums.
            Type type = enumerationValue.GetType();
            if (!type.IsEnum) {
                throw new ArgumentException("EnumerationValue must be of Enum type", "enumerationValue");
            }

            //Tries to find a DescriptionAttribute for a potential friendly name
            //for the enum
            MemberInfo[] memberInfo = type.GetMember(enumerationValue.ToString());
            // A combined flags value or an undefined number formats as text that names no member,
            // so GetMember finds nothing and the method falls through to ToString.
            if (memberInfo != null && memberInfo.Length > 0) {
                object[] attrs = memberInfo[0].GetCustomAttributes(
                    typeof(DescriptionAttribute), false);

                if (attrs != null && attrs.Length > 0) {
                    //Pull out the description value
                    return ((DescriptionAttribute)attrs[0]).Description;
                }
            }
            //If we have no description attribute, just return the ToString of the enum
            return enumerationValue.ToString();

        }

        public static T GetEnumValueFromDescription<T>(this string description) {
            Type type = typeof(T);
            if (!type.IsEnum) {
                throw new InvalidOperationException();
            }

            // Members are scanned in declaration order and the first match wins. A member carrying
            // a DescriptionAttribute is matched only by that text, never by its name. Comparisons
            // are ordinal and case-sensitive.
            foreach (var field in type.GetFields()) {
                var attribute =
                    Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
                if (attribute != null) {
                    if (attribute.Description == description) {
                        return (T)field.GetValue(null);
                    }
                } else {
                    if (field.Name == description) {
                        return (T)field.GetValue(null);
                    }
                }
            }

            throw new ArgumentException("Not found.", "description");
        }

        public static List<KeyValuePair<string, string>> GetEnumNamesAndDescriptions<T>() {
            if (typeof(T).BaseType != typeof(Enum)) {
                throw new ArgumentException("T is not System.Enum");
            }

            var list = new List<KeyValuePair<string, string>>();
            foreach (object val in Enum.GetValues(typeof(T))) {
                var attributes = (DescriptionAttribute[])val.GetType()
                    .GetField(val.ToString())
                    .GetCustomAttributes(typeof(DescriptionAttribute), false);

                // The key is always the member name. For example, a member with no attribute
                // yields the same text as both key and value.
                list.Add(new KeyValuePair<string, string>(val.ToString(), attributes.Length > 0 ? attributes[0].Description : val.ToString()));
            }

            return list;
        }

        public static string GetLocalizedDescription(this Enum @enum) {
            if (@enum == null)
                return null;

            var description = @enum.ToString();
            var attributes = (DescriptionAttribute[])@enum.GetType().GetField(description).GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes.Any()) {
                // An attribute's TypeId defaults to its runtime type, so this picks a
                // DescriptionAttribute subclass whose class name is LocalizedEnumAttribute.
                // Without one, the first description found is used.
                var localizedAttribute = attributes.FirstOrDefault(f => ((Type)f.TypeId).Name == "LocalizedEnumAttribute");
                if (localizedAttribute != null)
                    return localizedAttribute.Description;

                return attributes.FirstOrDefault().Description;
            }
            return description;
        }
    }
}
