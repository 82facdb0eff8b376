/*
 * Checks a field, parameter or property in one of two ways. A null or empty string passes only
 * when the attribute is not required. Any other value passes when the length of its ToString()
 * text lies within the inclusive range from minLength to maxLength. The Portuguese messages end
 * with the group name when one is given.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CALVONO.Common.Attributes
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Property, AllowMultiple = false)]
    public class OptionalRequiredAttribute : ValidationAttribute
    {
        private readonly bool required;
        private readonly string group;
        private readonly int minimunLength;
        private readonly int maximumLength;
        public OptionalRequiredAttribute(bool required, int minLength, int maxLength, string group)
        {
            this.required = required;
            this.group = group;
            this.minimunLength = minLength;
            this.maximumLength = maxLength;
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var stringValue = default(string);
            var groupText = default(string);

            // When no group is given, groupText stays null, and null adds nothing when
            // concatenated into the messages.
            if (!string.IsNullOrEmpty(this.group))
                groupText = " (Grupo: " + this.group + ")";

            // Only strings count as empty here. A non-string whose ToString() is empty goes on to
            // the length check with length 0.
            if (value == null || (value is string && string.IsNullOrEmpty(value.ToString())))
            {
                if (this.required == false)
                    return ValidationResult.Success;
                else
                    return new ValidationResult("O campo " + validationContext.DisplayName + " é obrigatório" + groupText + ".");
            }
            else
            {
                // Non-string values are measured by their text, so the number 1234 has length 4.
                try { stringValue = value.ToString(); }
                catch (Exception) { return new ValidationResult("Ocorreu um erro ao analisar o valor do campo " + validationContext.DisplayName + groupText + "."); }

                // Both bounds are inclusive. With minLength 2 and maxLength 5, "abc" (3) passes,
                // and "abcdef" fails with a message that cites length 6.
                if (stringValue.Length >= this.minimunLength && stringValue.Length <= this.maximumLength)
                    return ValidationResult.Success;
                else
                    return new ValidationResult(string.Format("O tamanho campo {0} ({1}) deve estar entre {2} e {3}{4}.", validationContext.DisplayName, stringValue.Length, this.minimunLength, this.maximumLength, groupText));
            }
        }
    }
}
