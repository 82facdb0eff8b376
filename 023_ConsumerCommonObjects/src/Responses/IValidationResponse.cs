/*
 * Contract for results that carry a sequence of DataAnnotations validation results.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Consumer.CommonObjects.Responses
{
    public interface IValidationResponse
    {
        IEnumerable<ValidationResult> Validations { get; set; }
    }
}
