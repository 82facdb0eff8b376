/*
 * Writes log entries through an ILogger's WriteLog, building a source tag from the caller member,
 * file name and line that the compiler fills in at each call site. Every writer first returns a
 * plain new ExecutionResponse when the logger is null, so logging to nothing writes nothing.
 * Otherwise it formats the source, makes one or more WriteLog calls and returns a fresh response.
 * Any exception from formatting or writing is caught and returned wrapped. The writers differ only
 * in the EntryStatus and message they pass, except WriteResponse, which derives the status and the
 * number of entries from a response object.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using System;

namespace Consumer.Utils.Extensions.Logging
{
    public static class LoggerExtensions
    {
        /// <summary>
        /// Builds the tag as member[file:line] with the directory and extension removed. For
        /// example, memberName Save, fileName /src/Orders.cs and lineNumber 42 give
        /// Save[Orders:42]. With all defaults the tag is [:0].
        /// </summary>
        public static string FormatSource(string memberName = "", string fileName = "", int lineNumber = 0)
        {
            string file;
            try
            {
                // If extracting the name throws, the full fileName is kept so that a tag is still
                // produced.
                file = System.IO.Path.GetFileNameWithoutExtension(fileName);
            }
            catch (Exception)
            {
                file = fileName;
            }
            var source = $"{memberName}[{file}:{lineNumber}]";

            return source;
        }

        public static Consumer.CommonObjects.Responses.IExecutionResponse Write(this ILogger? self, CommonObjects.EntryStatus status, string source, string message, Exception exception, string user, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "", [System.Runtime.CompilerServices.CallerFilePath] string fileName = "", [System.Runtime.CompilerServices.CallerLineNumber] int lineNumber = 0)
        {
            // A null logger gets a new default-constructed response and nothing is written. The
            // same kind of response is returned after a successful write, so callers cannot tell
            // the two apart from the result.
            if (self == null)
                return new ExecutionResponse();

            try
            {
                // The given source is kept and the caller tag is appended after a space. For
                // example, source Import gives Import Save[Orders:42].
                var sourceFull = $"{source} {LoggerExtensions.FormatSource(memberName, fileName, lineNumber)}";
                self.WriteLog(status, sourceFull, message, exception, user);
                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                return new ExecutionResponse(ex);
            }
        }

        public static Consumer.CommonObjects.Responses.IExecutionResponse WriteInfo(this ILogger? self, string message, string? user = null, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "", [System.Runtime.CompilerServices.CallerFilePath] string fileName = "", [System.Runtime.CompilerServices.CallerLineNumber] int lineNumber = 0)
        {
            if (self == null)
                return new ExecutionResponse();

            try
            {
                var source = FormatSource(memberName, fileName, lineNumber);
                // Info entries carry no exception.
                self.WriteLog(EntryStatus.Info, source, message, null, user);
                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                return new ExecutionResponse(ex);
            }
        }

        public static IExecutionResponse WriteAlert(this ILogger? self, string message, string? user = null, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "", [System.Runtime.CompilerServices.CallerFilePath] string fileName = "", [System.Runtime.CompilerServices.CallerLineNumber] int lineNumber = 0)
        {
            if (self == null)
                return new ExecutionResponse();

            try
            {
                var source = FormatSource(memberName, fileName, lineNumber);
                // Alerts are written with the Attention status rather than Warning.
                self.WriteLog(EntryStatus.Attention, source, message, null, user);
                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                return new ExecutionResponse(ex);
            }
        }

        public static IExecutionResponse WriteError(this ILogger? self, string message, string? user = null, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "", [System.Runtime.CompilerServices.CallerFilePath] string fileName = "", [System.Runtime.CompilerServices.CallerLineNumber] int lineNumber = 0)
        {
            if (self == null)
                return new ExecutionResponse();

            try
            {
                var source = FormatSource(memberName, fileName, lineNumber);
                self.WriteLog(EntryStatus.Error, source, message, null, user);
                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Same as the message-only WriteError, but the exception is also recorded in the entry.
        /// </summary>
        public static IExecutionResponse WriteError(this ILogger? self, Exception error, string message, string? user = null, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "", [System.Runtime.CompilerServices.CallerFilePath] string fileName = "", [System.Runtime.CompilerServices.CallerLineNumber] int lineNumber = 0)
        {
            if (self == null)
                return new ExecutionResponse();

            try
            {
                var source = FormatSource(memberName, fileName, lineNumber);
                self.WriteLog(EntryStatus.Error, source, message, error, user);
                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                return new ExecutionResponse(ex);
            }
        }

        public static IExecutionResponse WriteException(this ILogger? self, Exception error, string? user = null, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "", [System.Runtime.CompilerServices.CallerFilePath] string fileName = "", [System.Runtime.CompilerServices.CallerLineNumber] int lineNumber = 0)
        {

            // A fixed message is used for every exception entry; the detail comes from the
            // exception passed to WriteLog.
            var message = "Erro";

            if (self == null)
                return new ExecutionResponse();

            try
            {
                var source = FormatSource(memberName, fileName, lineNumber);
                self.WriteLog(EntryStatus.Error, source, message, error, user);
                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                return new ExecutionResponse(ex);
            }
        }

        public static Consumer.CommonObjects.Responses.IExecutionResponse WriteResponse(this ILogger? self, Consumer.CommonObjects.Responses.IExecutionResponse response, string? user = null, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "", [System.Runtime.CompilerServices.CallerFilePath] string fileName = "", [System.Runtime.CompilerServices.CallerLineNumber] int lineNumber = 0)
        {
            // result is set only in the catch. On the normal path the null check below replaces it
            // with a new response.
            Consumer.CommonObjects.Responses.IExecutionResponse result = null;
            // This text is written as the message when no response is given.
            string message = "N/D";

            if (self == null)
                return new ExecutionResponse();

            try
            {
                var source = FormatSource(memberName, fileName, lineNumber);
                if (response != null)
                {
                    // A failed response becomes an Error entry, or an Attention entry when its
                    // exception is a RuleValidationException. So a rule violation logs as
                    // Attention, while any other exception or none logs as Error.
                    if (response.Success == false)
                    {
                        EntryStatus status = Consumer.CommonObjects.EntryStatus.Error;

                        if (response.Exception != null)
                        {
                            if (response.Exception is RuleValidationException)
                                status = Consumer.CommonObjects.EntryStatus.Attention;
                        }

                        // The main entry carries ErrorMessage, the response's exception and the
                        // user.
                        self.WriteLog(status, source, response.ErrorMessage, response.Exception, user);

                        // Each extra error message is written as its own Info entry after the main
                        // one, with no exception and no user. A null list makes the comparison
                        // false, so the loop is skipped.
                        if (response.ErrorMessages?.Count > 0)
                        {
                            foreach (var error in response.ErrorMessages)
                            {
                                self.WriteLog(EntryStatus.Info, source, error, null, null);
                            }
                        }
                    }
                    else
                    {
                        // A successful response logs its Message at Info level.
                        self.WriteLog(EntryStatus.Info, source, response.Message, null, user);
                    }
                }
                else
                {
                    // A null response is logged as a Warning with the fixed N/D message rather
                    // than as an error.
                    self.WriteLog(EntryStatus.Warning, source, message, null, user);
                }

                if (result == null)
                    result = new ExecutionResponse();
            }
            catch (Exception ex)
            {
                // If one WriteLog throws partway through, the entries already written stay written
                // and the exception is returned wrapped.
                result = new ExecutionResponse(ex);
            }

            return result;
        }

    }
}
