/*
 * Turns exceptions into text and walks their inner chains. The detailed-report methods list each
 * public property of the exception with its value, then add a frame-by-frame trace taken from the
 * call site of the report, not from where the exception was thrown. The other members find the
 * innermost exception or exceptions, list a chain, or yield all messages. They recurse through
 * AggregateException branches where the code checks for it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace CALVONO.Common.Extensions
{
    public static class ExceptionExtensions
    {
        public static string RetornaExcecaoDetalhada(this Exception ex)
        {
            var env = Environment.NewLine;
            var envEnv = Environment.NewLine + Environment.NewLine;
            // new StackTrace(true) captures the current thread's stack with file information. File
            // names and line numbers are filled only when symbols are available.
            var stackTrace = new StackTrace(true);
            var stackBuilder = new StringBuilder();

            foreach (var frame in stackTrace.GetFrames())
            {
                stackBuilder.Append(string.Format(
                    "Filename: {0} Method: {1} Line: {2} Column: {3} " + env,
                    frame.GetFileName(),
                    frame.GetMethod(),
                    frame.GetFileLineNumber(),
                    frame.GetFileColumnNumber()));
            }

            var stack = stackBuilder.ToString();
            var exceptionName = ex.GetType().ToString();

            // Reflects every public property of the runtime type, such as Message, StackTrace,
            // Data and InnerException, and writes each as "Name = value". Null values become
            // empty.
            var exMessage = string.Join(env, (ex.GetType()
                            .GetProperties().Select(property => new
                            {
                                Name = property.Name,
                                Value = property.GetValue(ex, null)
                            })).Select(x => $"{x.Name} = {(x.Value != null ? x.Value.ToString() : string.Empty)}"));

            // The layout is the type name, a blank line, the property lines, a blank line and then
            // the frames.
            return exceptionName + envEnv + exMessage + envEnv + stack;
        }

        public static string RetornaExcecaoDetalhadaComInner(this Exception ex)
        {
            var env = Environment.NewLine;
            var envEnv = Environment.NewLine + Environment.NewLine;
            var stackTrace = new StackTrace(true);
            var stackBuilder = new StringBuilder();

            foreach (var frame in stackTrace.GetFrames())
            {
                stackBuilder.Append(string.Format(
                    "Filename: {0} Method: {1} Line: {2} Column: {3} " + env,
                    frame.GetFileName(),
                    frame.GetMethod(),
                    frame.GetFileLineNumber(),
                    frame.GetFileColumnNumber()));
            }

            var stack = stackBuilder.ToString();
            var exceptionName = ex.GetType().ToString();

            var exMessage = string.Join(env, (ex.GetType()
                            .GetProperties().Select(property => new
                            {
                                Name = property.Name,
                                Value = property.GetValue(ex, null)
                            })).Select(x => $"{x.Name} = {(x.Value != null ? x.Value.ToString() : string.Empty)}"));

            // Recursion gives each inner level its own full block, including its own stack frames.
            // The block is appended directly after the last property line.
            if (ex.InnerException != null)
                exMessage += $"InnerException: {RetornaExcecaoDetalhadaComInner(ex.InnerException)}";

            return exceptionName + envEnv + exMessage + envEnv + stack;
        }

        /// <summary>
        /// Null returns null. Otherwise it follows InnerException until the end of the chain.
        /// </summary>
        public static Exception GetInnerMostException(this Exception ex)
        {
            if (ex == null)
                return null;

            Exception result = ex;
            while (result.InnerException != null)
                result = result.InnerException;

            return result;
        }

        public static Exception[] GetInnerMostExceptions(this Exception ex)
        {
            var result = new List<Exception>();
            // An AggregateException is flattened by resolving each of its inner exceptions
            // recursively, so nested aggregates become their leaf exceptions.
            if ((ex is AggregateException ae))
            {
                if (ae.InnerExceptions?.Count > 0)
                {
                    foreach (var aex in ae.InnerExceptions)
                    {
                        foreach (var e in aex.GetInnerMostExceptions())
                            result.Add(e);
                    }
                }
            }
            else
            {
                // A non-aggregate exception resolves to the innermost exception in its
                // InnerException chain.
                var e = ex.GetInnerMostException();
                result.Add(e);
            }

            // An aggregate with no inner exceptions returns itself.
            if (result.Count == 0)
                result.Add(ex);

            return result.ToArray();
        }

        public static string GetInnerMostExceptionMessage(this Exception ex)
        {
            var innerEx = ex.GetInnerMostException();
            string result = null;

            // If reading the innermost message throws, the outer exception's message is used
            // instead.
            try
            {
                result = innerEx.Message;
            }
            catch (Exception)
            {
                result = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// This is a plain static helper, not an extension. It returns the chain innermost first: A
        /// with inner B with inner C gives [C, B, A].
        /// </summary>
        public static Exception[] GetInnerExceptions(Exception ex)
        {
            var result = new List<Exception> { ex };
            var innerEx = ex;
            while (innerEx.InnerException != null)
            {
                innerEx = innerEx.InnerException;
                result.Add(innerEx);
            }
            result.Reverse();
            return result.ToArray();
        }

        /// <summary>
        /// A lazy, depth-first iterator. It yields this message, then the messages of the
        /// aggregate's children or of the single InnerException.
        /// </summary>
        public static IEnumerable<string> Messages(this Exception ex)
        {
            if (ex == null)
            {
                yield break;
            }

            yield return ex.Message;

            var exceptions = Enumerable.Empty<Exception>();
            // An empty aggregate falls through to the InnerException branch.
            if (ex is AggregateException && (ex as AggregateException).InnerExceptions.Any())
            {
                exceptions = (ex as AggregateException).InnerExceptions;
            }
            else if (ex.InnerException != null)
            {
                exceptions = new Exception[] { ex.InnerException };
            }
            foreach (var e in exceptions)
            {
                foreach (var i in e.Messages())
                    yield return i;
            }
        }
    }
}
