using System;

namespace Consumer.Utils.Extensions.Responses
{
    internal static class ExceptionExtensions
    {
        /// <summary>
        /// Walks the InnerException chain to its end; a null input returns null.
        /// </summary>
        internal static Exception? GetInnerMostException(this Exception? ex)
        {
            if (ex == null)
                return null;

            var x = ex;
            while (x.InnerException != null)
                x = x.InnerException;
            return x;
        }

        internal static string? GetInnerMostExceptionMessage(this Exception? ex)
        {
            var lastEx = ex.GetInnerMostException();

            string? message = null;

            try
            {
                // When the input is null the innermost exception is null, so this throws and the
                // catch falls back.
                message = lastEx!.Message;
            }
            catch (Exception)
            {
                // Still dereferences the original, so a null input throws from here.
                message = ex!.Message;
            }

            return message;
        }
    }
}
