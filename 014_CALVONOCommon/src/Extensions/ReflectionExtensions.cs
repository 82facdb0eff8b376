/*
 * Reflection helpers that read and write public properties by name, copy same-named properties
 * between two objects, and find attributes on a type or its properties. Most helpers look things
 * up through GetType() at call time, so the runtime type decides what is found. GetPropertyFunc
 * instead uses typeof(T).
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

namespace CALVONO.Common.Extensions
{
    public static class ReflectionExtensions
    {
        public static Func<T, object> GetPropertyFunc<T>(string propertyName)
        {
            // The property lookup runs inside the returned delegate, so it repeats on every call.
            // An unknown name is not noticed here, only when the delegate runs.
            return (T t) => typeof(T).GetProperty(propertyName).GetMethod.Invoke(t, new object[] { });
        }

        public static void CopyPropertiesTo<TSource, TDest>(this TSource source, TDest dest)
        {
            var sourceProps = source.GetType().GetProperties().Where(x => x.CanRead).ToList();
            var destProps = dest.GetType().GetProperties().Where(x => x.CanWrite).ToList();

            foreach (var sourceProp in sourceProps)
            {
                // Names match case-insensitively, so Id copies into ID. Types are not compared, so
                // SetValue throws when a value does not fit the destination property.
                var current = destProps.FirstOrDefault(x => x.Name.Equals(sourceProp.Name, StringComparison.InvariantCultureIgnoreCase));

                if (current != null && current.CanWrite)
                    current.SetValue(dest, sourceProp.GetValue(source, null), null);
            }
        }

        public static TType GetClassAttribute<TType>(this object self) where TType : Attribute
        {
            return (TType)Attribute.GetCustomAttribute(self.GetType(), typeof(TType));
        }

        public static TType GetPropertyAttribute<TType>(this object self, string propertyName) where TType : Attribute
        {
            // Only the first same-named property that carries TType is used. The method returns
            // null when none does.
            var props = self.GetType().GetProperties().Where(r => r.Name == propertyName).ToArray();

            TType result = null;
            foreach (var prop in props)
            {
                var nameAttrs = prop.GetCustomAttributes(typeof(TType));
                if (nameAttrs.Count() > 0)
                {
                    result = (TType)nameAttrs.FirstOrDefault();
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the list of properties that have a specific attribute
        /// </summary>
        public static List<PropertyInfo> GetPropertiesByAttribute<TType>(this object self) where TType : Attribute
        {
            var properties = new List<PropertyInfo>();

            PropertyInfo[] props = self.GetType().GetProperties();
            foreach (PropertyInfo prop in props)
            {
                // Passing true includes inherited attributes. The break adds each property once,
                // even when it has several TType attributes.
                object[] attrs = prop.GetCustomAttributes(true);
                foreach (object attr in attrs)
                {
                    if (attr is TType)
                    {
                        properties.Add(prop);
                        break;
                    }
                }
            }

            return properties;
        }

        public static object GetPropertyValue(this object self, string propName)
        {
            return self.GetType().GetProperty(propName).GetValue(self);
        }

        public static TType GetPropertyValue<TType>(this object self, string propName)
            where TType : struct
        {
            // This unboxes straight to TType, so the stored value must be exactly that struct
            // type. For example, an int property read as long throws.
            return (TType)self.GetType().GetProperty(propName).GetValue(self);
        }

        public static void SetPropertyValue(this object self, string propName, object value)
        {
            var prop = self.GetType().GetProperty(propName);
            // Unknown or read-only names are skipped without error.
            if (prop != null && prop.CanWrite) {
                prop.SetValue(self, value, null);
            }
        }
    }
}
