/*
 * Returns the value of a property marked with KeyAttribute, cast to TType, or TType's default when
 * no property has that attribute.
 */
using System.ComponentModel.DataAnnotations;

namespace Consumer.Utils.Extensions.Types
{
    public static class ReflectionExtensions
    {
        public static TType GetKeyValue<TType>(this object? self)
        {
            TType? value = default;

            // A null self throws here, because GetType is called on it.
            var props = self.GetType().GetProperties();
            foreach (var prop in props)
            {
                var custAttributes = prop.GetCustomAttributes(true);
                foreach (var item in custAttributes)
                {
                    if (item is KeyAttribute)
                    {
                        // The first match in property order wins; the cast throws if the value is
                        // not a TType.
                        value = (TType?)prop.GetValue(self);
                        return value;
                    }
                }
            }

            return value;
        }
    }
}
