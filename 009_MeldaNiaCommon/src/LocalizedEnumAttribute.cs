/*
 * Extends DescriptionAttribute so that Description returns the text of a public static property on
 * a resource type, named by the key passed to the constructor. Setting ResourceType resolves that
 * property once. Until then, or when no such property exists, Description returns the key itself.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace MeldaNia.Common
{
    public class LocalizedEnumAttribute : DescriptionAttribute
    {
        private PropertyInfo _nameProperty;
        private Type _resourceType;

        public LocalizedEnumAttribute(string displayNameKey)
            : base(displayNameKey)
        {

        }

        public Type ResourceType
        {
            get
            {
                return _resourceType;
            }
            set
            {
                _resourceType = value;
                _nameProperty = _resourceType.GetProperty(Description, BindingFlags.Static | BindingFlags.Public); ;
            }
        }

        public override string Description
        {
            get
            {
                if (_nameProperty == null)
                {
                    return base.Description;
                }

                return (string)_nameProperty.GetValue(_nameProperty.DeclaringType, null);
            }
        }
    }
}
