using System;
using System.ComponentModel.DataAnnotations;

namespace CALVONO.Common.Attributes
{
    public class EnumValidationAttribute : ValidationAttribute
    {
        public bool AllowUnknown { get; set; }
        public Type EnumType { get; set; }

        /// <summary>
        /// EnumType must be set; Enum.IsDefined throws on a null type, and also on null or wrongly
        /// typed values.
        /// </summary>
        public override bool IsValid(object value)
        {
            var isValid = true;

            // With AllowUnknown every value passes, even undefined ones.
            if (!Enum.IsDefined(this.EnumType, value) && !AllowUnknown)
                isValid = false;

            return isValid;
        }
    }
}
