using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Consumer.Services
{
    /// <summary>
    /// Extensões para registro de operações
    /// </summary>
    public static class Execution
    {
        /// <summary>
        /// O logger é único quando o registro é feito nesse contexto
        /// </summary>
        public static void Register(this ILoggable loggable, TimeSpan ts, [CallerMemberName] string memberName = "", [CallerFilePath] string fileName = "", [CallerLineNumber] int lineNumber = 0)
        {
            // Timing is logged only with a debugger attached, so in production this is a no-op.
            if (Debugger.IsAttached)
            {
                var logger = loggable.Logger;
                // A loggable without a logger is skipped silently rather than throwing.
                if (logger == null) return;
                logger.WriteAlert($"Tempo: {ts}", null, memberName, fileName, lineNumber);
            }
        }

        /// <summary>
        /// Cria um registro do tempo gasto por uma execução
        /// </summary>
        public static void Register(ILogger logger, TimeSpan ts, [CallerMemberName] string memberName = "", [CallerFilePath] string fileName = "", [CallerLineNumber] int lineNumber = 0)
        {
            if (Debugger.IsAttached && logger != null)
            {
                logger.WriteAlert($"Tempo: {ts}", null, memberName, fileName, lineNumber);
            }
        }
    }
}
