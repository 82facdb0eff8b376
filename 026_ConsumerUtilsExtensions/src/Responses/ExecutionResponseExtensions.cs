/*
 * Helpers over IExecutionResponse. They turn its error text into display strings, copy its common
 * fields into concrete response types, and throw a ResponseException when a response reports
 * failure.
 */
using Consumer.CommonObjects.Responses;
using CALVONO.Common.Extensions;
using System;
using System.Text;

namespace Consumer.Utils.Extensions.Responses
{
    public static class ExecutionResponseExtensions
    {
        /// <summary>
        /// Starts from ErrorMessage, with null treated as empty, and appends each ErrorMessages
        /// item on a new line. For example, ErrorMessage Invalid with items A and B gives Invalid,
        /// A and B on three lines. With a null message and no items the result is empty.
        /// </summary>
        public static string GetDiplayMessages(this IExecutionResponse self)
        {
            string? mgs = self.ErrorMessage;
            if (mgs == null)
                mgs = string.Empty;
            foreach (var item in self.ErrorMessages)
            {
                mgs += Environment.NewLine;
                mgs += item;
            }

            return mgs;
        }


        public static string GetErrorWithException(this IExecutionResponse self)
        {
            var sb = new StringBuilder();

            var error = self.ErrorMessage;
            // A null or empty ErrorMessage is replaced by N/D, so the result is never empty.
            if (string.IsNullOrEmpty(error))
                error = "N/D";

            sb.Append(error);

            if (self.Exception != null)
            {
                // The text from GetInnerMostExceptionMessage is appended directly after the error,
                // followed by a line break. It is skipped when it equals the text built so far, so
                // a message already taken from the exception is not repeated.
                var errorException = self.Exception.GetInnerMostExceptionMessage();
                if (sb.ToString() != errorException)
                    sb.AppendLine(errorException);
            }

            return sb.ToString();
        }

        public static ExecutionResponse ToExecutionResponse(this IExecutionResponse self)
        {
            // Copies the five common fields into a new concrete response; any other members keep
            // their defaults.
            var resp = new ExecutionResponse()
            {
                Success = self.Success,
                Message = self.Message,
                ErrorMessage = self.ErrorMessage,
                ErrorMessages = self.ErrorMessages,
                Exception = self.Exception,
            };
            return resp;
        }

        public static SingleResponse<TDest> ToSingleResponse<TDest>(this IExecutionResponse self)
        {
            // Same copy into a single-item response, so that a result can be returned where a
            // SingleResponse of TDest is expected; the item stays at its default.
            var resp = new SingleResponse<TDest>()
            {
                Success = self.Success,
                Message = self.Message,
                ErrorMessage = self.ErrorMessage,
                ErrorMessages = self.ErrorMessages,
                Exception = self.Exception,
            };
            return resp;
        }

        public static ListResponse<TDest> ToListResponse<TDest>(this IExecutionResponse self)
        {
            // Same copy into a list response; the list content is not set.
            var resp = new ListResponse<TDest>()
            {
                Success = self.Success,
                Message = self.Message,
                ErrorMessage = self.ErrorMessage,
                ErrorMessages = self.ErrorMessages,
                Exception = self.Exception,
            };
            return resp;
        }

        public static ValidationResponse<TDest> ToValidationResponse<TDest>(this IExecutionResponse self)
        {
            // Same copy into a validation response of TDest.
            var resp = new ValidationResponse<TDest>()
            {
                Success = self.Success,
                Message = self.Message,
                ErrorMessage = self.ErrorMessage,
                ErrorMessages = self.ErrorMessages,
                Exception = self.Exception,
            };
            return resp;
        }

        /// <summary>
        /// A null response is ignored; only an explicit failure throws, carrying the response.
        /// Returns true when nothing was thrown.
        /// </summary>
        public static bool ThrowWhenFalse(this IExecutionResponse self)
        {
            if (self != null && self.Success == false)
                throw new ResponseException(self);
            return true;
        }

        /// <summary>
        /// As above, handing the response back so a call can go on from it.
        /// </summary>
        public static T ThrowWhenFalse<T>(this T self) where T : IExecutionResponse
        {
            // For a null self, the null is returned unchanged.
            if (self != null && self.Success == false)
                throw new ResponseException(self);

            return self;
        }

    }
}
