/*
 * Serializable ApplicationException for rule-validation failures, carrying a message and an
 * optional inner exception.
 */
using System;

namespace Consumer.CommonObjects
{
    [Serializable()]
    public class RuleValidationException : ApplicationException
    {
        public RuleValidationException(string message) : base(message) { }
        public RuleValidationException(string message, Exception innerException) : base(message, innerException) { }
    }
}
