/*
 * Turns a caught exception into Firebird error details and writes them, together with where the
 * call came from, to the calling service's logger. HandleFbException passes the exception to
 * FbExceptionHandler. When that yields content, it sends an origin-and-source line and the content
 * to the logger through WriteLog, each as a separate info entry. A static file logger is also
 * kept: it is created on first request and reused afterwards.
 */
namespace Consumer.Services.Extensions
{
    using Consumer.CommonObjects.Logging;
    using Consumer.Db.Firebird.Exceptions;
    using Consumer.Logs.Text.Extensions;
    using Consumer.ServiceAbstractions.Services;
    using Consumer.ServiceAbstractions.Services.All;
    using Consumer.Utils.Extensions.Logging;
    using System;
    using System.Runtime.CompilerServices;

    public static class ServiceExtensions
    {
        #region Fields

        private static Logs.Text.TextLogSimple fbLogger;

        #endregion

        #region Private Methods

        /// <summary>
        /// Creates the file logger on the first call and caches it in the static field, so the file
        /// name that FileOccurences.Day produces is fixed at that first call.
        /// </summary>
        private static Logs.Text.TextLogSimple GetFbLogger()
        {
            if (fbLogger == null)
            {
                fbLogger = new Logs.Text.TextLogSimple(Logs.Text.FileOccurences.Day.GetFileName(Common.PathHelper.LogFolder, "FbError.log"));
            }

            return fbLogger;
        }

        private static void WriteLog(string[] content)
        {
            GetFbLogger().Write(content);
        }

#nullable enable
        /// <summary>
        /// Each string becomes its own info entry, in array order; a null logger writes nothing.
        /// </summary>
        private static void WriteLog(ILogger? logger, string[] content)
        {
            foreach (var item in content)
            {
                logger?.WriteInfo(item);
            }
        }
#nullable restore

        #endregion

        #region Public Methods

        /// <summary>
        /// Obtém o detalhe do erro firebird
        /// </summary>
        /// <param name="erro">Exception</param>
        public static FbExceptionContent HandleFbException(this IServiceBase self, OrigemOperacao origem, Exception erro,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string fileName = "",
            [CallerLineNumber] int lineNumber = 0)
        {
            FbExceptionContent result = null;
            // self must be non-null, because Logger is read before the try block.
            var logger = self.Logger;

            try
            {
                // A null result means the handler produced no details, so nothing is logged. If
                // handling throws, the exception is logged and the method returns whatever result
                // held at that point, possibly null.
                result = FbExceptionHandler.HandleException(erro);

                if (result != null)
                {
                    var infoStr = origem.ToString() + " - " + LoggerExtensions.FormatSource(memberName, fileName, lineNumber);
                    var content = new string[] {
                        infoStr,
                        result.ExceptionContent
                    };
                    WriteLog(logger, content);
                }
            }
            catch (Exception ex)
            {
                logger?.WriteException(ex);
            }

            return result;
        }
        #endregion
    }
}
