using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common;
using System;
using System.Diagnostics;
using System.IO;

namespace Consumer.Utils.WindowsDesktop.Utils
{
    public static class AgentUtils
    {
        /// <summary>
        /// Caminho do executável do ConsumerAgent.
        /// </summary>
        public static string AgentExePath = Path.Combine(Common.PathHelper.ObterCaminhoApp32(), "ConsumerAgent.exe");

        /// <summary>
        /// Nome do executável sem a extensão.
        /// </summary>
        private const string PROCESS_NAME = "ConsumerAgent";
        
        /// <summary>
        /// Under a debugger the agent is not started unless ignoreDebugMode is true, and nothing
        /// starts when a process with that name already runs.
        /// </summary>
        private static void CheckAndOpenInternal(bool ignoreDebugMode)
        {
            if (Debugger.IsAttached && !ignoreDebugMode)
                return;

            if (!ProcessHelper.RetornaStatusProcesso(PROCESS_NAME))
            {
                Process.Start(AgentExePath);
            }
        }

        /// <summary>
        /// Without waitForExit the process is ended without waiting; with it, the wait is capped at
        /// 10000 ms.
        /// </summary>
        private static void CloseInternal(bool waitForExit = false)
        {
            if (ProcessHelper.RetornaStatusProcesso(PROCESS_NAME))
            {
                if (!waitForExit)
                    ProcessHelper.EncerrarProcesso(PROCESS_NAME);
                else
                    ProcessHelper.EncerrarProcessoWaitForExit(PROCESS_NAME, 10000);
            }
        }
        
        /// <summary>
        /// Verifica se a aplicação do agente esta aberta, caso não esteja, realiza a abertura da mesma.
        /// </summary>        
        public static void CheckAndOpenAgentExe(ILogger logger, bool ignoreDebugMode)
        {
            try
            {
                CheckAndOpenInternal(ignoreDebugMode);
            }
            catch (Exception e)
            {
                logger?.WriteException(e);
            }
        }

        /// <summary>
        /// Fecha a aplicação do agente, se o mesmo estiver aberto no equipamento do PDV.
        /// </summary>        
        public static void CloseAgentExe(ILogger logger, bool waitForExit = false)
        {
            try
            {
                CloseInternal(waitForExit);
            }
            catch (Exception e)
            {
                logger?.WriteException(e);
            }
        }

        /// <summary>
        /// Fecha e abre novamente a aplicação do agente.
        /// </summary>        
        public static void RestartExe(ILogger logger)
        {
            // Fixed at false, so a restart under a debugger only closes the agent and never
            // reopens it.
            bool ignoreDebugMode = false;
            try
            {
                // Closing waits for exit first so the running check in the next step does not
                // still see the old process and skip the start.
                CloseInternal(true);
                CheckAndOpenInternal(ignoreDebugMode);
            }
            catch (Exception e)
            {
                logger?.WriteException(e);
            }
        }
    }
}
