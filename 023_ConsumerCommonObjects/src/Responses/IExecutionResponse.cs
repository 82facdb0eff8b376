/*
 * Contract for an operation outcome: success flag, message and error text, an error-message list
 * with a flag for whether it has entries, and an optional exception.
 */
using System;
using System.Collections.Generic;

namespace Consumer.CommonObjects.Responses
{
    public interface IExecutionResponse
    {
        bool Success { get; set; }
        string Message { get; set; }
        string ErrorMessage { get; set; }

        bool HasMultipleErrors { get; }

        List<string> ErrorMessages { get; set; }

        Exception Exception { get; set; }
    }
}
