/*
 * Passes null, and passes any value when AllowUnknown is true; otherwise it passes only values
 * that Enum.IsDefined finds in EnumType.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CALVONO.Common.Attributes
{
    public class EnumValidationAttribute : ValidationAttribute
    {
        public bool AllowUnknown { get; set; }
        public Type EnumType { get; set; }

        public override bool IsValid(object value)
        {
            var isValid = true;

            if (value != null && !AllowUnknown && !Enum.IsDefined(this.EnumType, value))
                isValid = false;

            return isValid;
        }
    }
}
