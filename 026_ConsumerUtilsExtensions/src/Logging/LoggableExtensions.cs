/*
 * Lets any object that exposes a logger be logged through directly. Each method checks the object
 * and its Logger for null, then passes every argument on to the same-named method of that logger,
 * including the caller member, file and line captured at the original call site. Nothing is thrown
 * to the caller: each method returns an IExecutionResponse instead. A missing object or logger
 * raises a RuleValidationException that is caught at once. Write and WriteInfo catch it separately
 * and return a failed response with its message, while the other methods let the general catch
 * wrap it as an exception response.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using System;

namespace Consumer.Utils.Extensions.Logging
{
    public static class LoggableExtensions
    {
        /// <summary>
        /// The caller info parameters are forwarded explicitly, so the logger records the member,
        /// file and line of the code that called this method rather than of this file. Status,
        /// source, message, exception and user pass through unchanged.
        /// </summary>
        public static Consumer.CommonObjects.Responses.IExecutionResponse Write(this ILoggable? self, CommonObjects.EntryStatus status, string source, string message, Exception exception, string user, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "", [System.Runtime.CompilerServices.CallerFilePath] string fileName = "", [System.Runtime.CompilerServices.CallerLineNumber] int lineNumber = 0)
        {
            try
            {
                // The null-conditional covers both a null self and a self whose Logger is null;
                // either case throws the validation exception that the first catch turns into a
                // failed response.
                if (self?.Logger == null)
                    throw new RuleValidationException("Log nulo");

                return self.Logger?.Write(status, source, message, exception, user, memberName, fileName, lineNumber);
            }
            catch (RuleValidationException ex)
            {
                // This failure carries only the message text, so a missing logger yields a
                // response built from false and the text thrown above.
                return new ExecutionResponse(false, ex.Message);
            }
            catch (Exception ex)
            {
                // Anything thrown by the logger itself comes back wrapped with the exception, so
                // the caller can still inspect it.
                return new ExecutionResponse(ex);
            }
        }

        public static Consumer.CommonObjects.Responses.IExecutionResponse WriteInfo(this ILoggable? self, string message, string? user = null, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "", [System.Runtime.CompilerServices.CallerFilePath] string fileName = "", [System.Runtime.CompilerServices.CallerLineNumber] int lineNumber = 0)
        {
            try
            {
                if (self?.Logger == null)
                    throw new RuleValidationException("Log nulo");

                return self.Logger?.WriteInfo(message, user, memberName, fileName, lineNumber);
            }
            catch (RuleValidationException ex)
            {
                return new ExecutionResponse(false, ex.Message);
            }
            catch (Exception ex)
            {
                return new ExecutionResponse(ex);
            }
        }
        
        /// <summary>
        /// Unlike Write and WriteInfo, there is no separate catch for the validation exception. A
        /// missing logger therefore comes back as a response built from the exception, not from
        /// false and a message.
        /// </summary>
        public static IExecutionResponse WriteError(this ILoggable? self, string message, string? user = null, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "", [System.Runtime.CompilerServices.CallerFilePath] string fileName = "", [System.Runtime.CompilerServices.CallerLineNumber] int lineNumber = 0)
        {
            try
            {
                if (self?.Logger == null)
                    throw new RuleValidationException("Log nulo");

                return self.Logger?.WriteError(message, user, memberName, fileName, lineNumber);
            }
            catch (Exception ex)
            {
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// This overload also passes the exception being logged alongside the message and user.
        /// </summary>
        public static IExecutionResponse WriteError(this ILoggable? self, Exception error, string message, string? user = null, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "", [System.Runtime.CompilerServices.CallerFilePath] string fileName = "", [System.Runtime.CompilerServices.CallerLineNumber] int lineNumber = 0)
        {
            try
            {
                if (self?.Logger == null)
                    throw new RuleValidationException("Log nulo");

                return self.Logger?.WriteError(error, message, user, memberName, fileName, lineNumber);
            }
            catch (Exception ex)
            {
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Passes only the exception and user on to the logger; no message is supplied here.
        /// </summary>
        public static IExecutionResponse WriteException(this ILoggable? self, Exception error, string? user = null, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "", [System.Runtime.CompilerServices.CallerFilePath] string fileName = "", [System.Runtime.CompilerServices.CallerLineNumber] int lineNumber = 0)
        {
            try
            {
                if (self?.Logger == null)
                    throw new RuleValidationException("Log nulo");

                return self.Logger?.WriteException(error, user, memberName, fileName, lineNumber);
            }
            catch (Exception ex)
            {
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Hands a whole response to the logger, and what comes back is whatever the logger's
        /// WriteResponse returns for it.
        /// </summary>
        public static Consumer.CommonObjects.Responses.IExecutionResponse WriteResponse(this ILoggable? self, Consumer.CommonObjects.Responses.IExecutionResponse response, string? user = null, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "", [System.Runtime.CompilerServices.CallerFilePath] string fileName = "", [System.Runtime.CompilerServices.CallerLineNumber] int lineNumber = 0)
        {
            try
            {
                if (self?.Logger == null)
                    throw new RuleValidationException("Log nulo");

                return self.Logger?.WriteResponse(response, user, memberName, fileName, lineNumber);
            }
            catch (Exception ex)
            {
                return new ExecutionResponse(ex);
            }
        }

    }
}
