/*
 * SingleResponse that also carries DataAnnotations validation results. Validations stays null
 * unless assigned, and the string-only constructor always means failure.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Consumer.CommonObjects.Responses
{
    public class ValidationResponse<T> : SingleResponse<T>, IValidationResponse
    {
        #region Properties
        public IEnumerable<ValidationResult> Validations { get; set; }
        #endregion

        #region Constructors
        public ValidationResponse() : base()
        {
        }

        public ValidationResponse(bool success, string message) : base(success, message)
        {
        }

        /// <summary>
        /// The empty string is stored as the text, so Message and ErrorMessage read "" rather than
        /// null.
        /// </summary>
        public ValidationResponse(bool success) : base(success, "")
        {
        }

        public ValidationResponse(string errorMessage) : base(false, errorMessage)
        {
        }
        #endregion
    }
}
