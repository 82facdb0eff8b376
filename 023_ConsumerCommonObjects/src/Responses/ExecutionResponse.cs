/*
 * Reports whether an operation succeeded, with one message text, an optional exception and a list
 * of extra error messages. Message and ErrorMessage read and write one backing field, so setting
 * either replaces the other. Each constructor fixes Success from its arguments: the parameterless
 * form means success and every exception form means failure. The ! operator lets callers write if
 * (!response) to test for failure, and ListResponse, SingleResponse and PagedResponse derive from
 * this class.
 */
using System;
using System.Collections.Generic;

namespace Consumer.CommonObjects.Responses
{
    public class ExecutionResponse : IExecutionResponse
    {
        #region Properties
        public bool Success { get; set; }

        // Muda o nome pois não é erro, como está no caso de erros e sucessos
        private string internalMessage;
        public string Message { get { return internalMessage; } set { internalMessage = value; } }
        public string ErrorMessage { get { return internalMessage; } set { internalMessage = value; } }

        public Exception Exception { get; set; }

        /// <summary>
        /// True once the list holds at least one entry; a null list gives false, because comparing
        /// a null count with 0 yields false.
        /// </summary>
        public bool HasMultipleErrors => ErrorMessages?.Count > 0;

        public List<string> ErrorMessages { get; set; } = new List<string>();

        /// <summary>
        /// <c>if (!resposta)</c>: true when the response failed.
        /// </summary>
        public static bool operator !(ExecutionResponse response) => !response.Success;
        #endregion

        #region Constructors
        public ExecutionResponse()
        {
            Success = true;
            Message = null;
        }

        /// <summary>
        /// Both branches write the same field, so the text reads the same through Message or
        /// ErrorMessage whatever the outcome.
        /// </summary>
        public ExecutionResponse(bool success, string message)
        {
            Success = success;
            if (success) Message = message;
            else ErrorMessage = message;
        }

        /// <summary>
        /// The text comes from the ResponseException itself, and Exception is set to its inner
        /// exception, not to the wrapper.
        /// </summary>
        public ExecutionResponse(ResponseException ex)
        {
            Success = false;
            this.ErrorMessage = ex.Message;
            Exception = ex.InnerException;
        }

        /// <summary>
        /// ex must not be null, because its Message is read here.
        /// </summary>
        public ExecutionResponse(Exception ex)
        {
            Success = false;
            Exception = ex;
            ErrorMessage = ex.Message;
        }

        public ExecutionResponse(Exception ex, string message)
        {
            Success = false;
            Exception = ex;
            ErrorMessage = message;
        }

        /// <summary>
        /// Message stays null here.
        /// </summary>
        public ExecutionResponse(bool success)
        {
            Success = success;
        }
        #endregion
    }
}
