/*
 * Thin wrappers over the DataAnnotations Validator that check an object against its attributes.
 */
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;

namespace CALVONO.Common.Extensions
{
    public static class ValidatorExtension
    {
        public static bool TryValidateObject(this object validate)
        {
            // This overload, without validateAllProperties, checks only Required attributes.
            return Validator.TryValidateObject(validate, new ValidationContext(validate, null, null), null);
        }
        public static ICollection<ValidationResult> Validate(this object self)
        {
            return Validate(self, true);
        }

        public static ICollection<ValidationResult> Validate(this object validate, bool validateAll)
        {
            var results = new List<ValidationResult>();
            // With validateAll true, attributes such as Range also run. The list is empty when the
            // object is valid.
            Validator.TryValidateObject(validate, new ValidationContext(validate, null, null), results, validateAll);
            return results;
        }
    }
}
