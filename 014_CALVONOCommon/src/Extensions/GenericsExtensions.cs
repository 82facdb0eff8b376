/*
 * Provides comparison helpers built on IComparable.CompareTo and reflection helpers that read
 * public property values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace CALVONO.Common.Extensions
{ 
    public static class GenericsExtensions
    {
        /// <summary>
        /// This uses Equals, not CompareTo.
        /// </summary>
        public static bool IsEqual<T>(this T value, T other) where T : IComparable => value.Equals(other);

        public static bool IsGreaterThan<T>(this T value, T other) where T : IComparable => value.CompareTo(other) > 0;

        public static bool IsGreaterThanOrEqual<T>(this T value, T other) where T : IComparable => value.CompareTo(other) >= 0;

        public static bool IsLessThan<T>(this T value, T other) where T : IComparable => value.CompareTo(other) < 0;

        public static bool IsLessThanOrEqual<T>(this T value, T other) where T : IComparable => value.CompareTo(other) <= 0;

        /// <summary>
        /// Both ends are included: 5 is within [5, 10]. When beginValue is greater than endValue,
        /// the result is always false.
        /// </summary>
        public static bool IsBetweenRange<T>(this T value, T beginValue, T endValue) where T : IComparable => value.CompareTo(beginValue) >= 0 && value.CompareTo(endValue) <= 0;

        /// <summary>
        /// Each value is stored as its ToString result, and null values stay null.
        /// </summary>
        public static Dictionary<string, string> GetPropertyValues(this object self)
        {
            var result = new Dictionary<string, string>();
            var properties = self.GetType().GetProperties();
            foreach (var p in properties)
                result[p.Name] = p.GetValue(self, null)?.ToString();
            return result;
        }

        /// <summary>
        /// Returns the value of the first property with a KeyAttribute, including inherited
        /// attributes. When none exists it returns default(TType), and the cast throws if the types
        /// differ.
        /// </summary>
        public static TType GetKeyValue<TType>(this object self)
        {
            TType result = default(TType);
            var properties = self.GetType().GetProperties();
            foreach (var p in properties)
            {
                var attributes = p.GetCustomAttributes(true);
                foreach (var attr in attributes)
                {
                    if (attr is KeyAttribute)
                    {
                        result = (TType)p.GetValue(self);
                        return result;
                    }
                }
            }
            return result;
        }
    }    
}
