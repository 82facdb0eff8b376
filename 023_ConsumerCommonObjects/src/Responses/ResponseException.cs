/*
 * Exception that carries an IExecutionResponse, so code that catches it can recover the failed
 * outcome. Constructors built from a response use that response's exception as the inner
 * exception. The exception message combines the given text with the response's error text.
 */
using System;

namespace Consumer.CommonObjects.Responses
{
    public class ResponseException : Exception
    {
        public IExecutionResponse Response { get; private set; }

        /// <summary>
        /// Combines the caller text with the response error text, without repeating it when they
        /// match. For example, "Falha" with ErrorMessage "Timeout" gives "Falha Timeout". The
        /// single-argument response constructor passes ErrorMessage itself, so the two match and
        /// the text appears once.
        /// </summary>
        private static string FormatarMessage(string message, IExecutionResponse response)
        {
            string returnValue = "";

            if (!String.IsNullOrEmpty(message))
                returnValue = message;

            if (response?.ErrorMessage != returnValue)
                returnValue = returnValue + " " + response?.ErrorMessage;

            if (returnValue == "")
                returnValue = "N/D";

            return returnValue;
        }

        /// <summary>
        /// Builds a failed ExecutionResponse from the message, so Response is set even without a
        /// caller-supplied response.
        /// </summary>
        public ResponseException(string message) : base(message)
        {
            this.Response = new ExecutionResponse(false, message);
        }

        public ResponseException(IExecutionResponse response)
            : this(response, response?.ErrorMessage)
        {
        }

        public ResponseException(IExecutionResponse response, string message)
            : base(FormatarMessage(message, response), response?.Exception)
        {
            this.Response = response;
        }
    }
}
