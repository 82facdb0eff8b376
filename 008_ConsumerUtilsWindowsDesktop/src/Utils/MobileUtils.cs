/*
 * Starts or stops the electronic order site by running IniciarPararSite.ps1 through PowerShell
 * with a true or false flag, and wraps the command result or the exception in a SingleResponse. It
 * also deletes the mobile config file if it exists.
 */
using Consumer.Abstractions.Commands;
using Consumer.Common;
using Consumer.Common.Mobile;
using Consumer.CommonObjects.Responses;
using System;
using System.Diagnostics;
using System.IO;

namespace Consumer.Utils.WindowsDesktop.Utils
{
    /// <summary>
    /// Enum que representa o tipo de execução da comanda.
    /// </summary>
    public enum ExecucaoComanda
    {
        Iniciar,

        Parar
    }

    public static class MobileUtils
    {
        /// <summary>
        /// Inicia/Para o site/servidor da comanda eletrônica.
        /// </summary>
        public static SingleResponse<CommandResponse> IniciarPararComanda(ExecucaoComanda execucao)
        {            
            try
            {
                // Any value other than Iniciar, including Parar, gives false.
                bool iniciar = (execucao == ExecucaoComanda.Iniciar);

                var powerShell = CommandHelper.GetPowerShellPath();
                var scriptPath = Path.Combine(PathHelper.ObterCaminhoApp32(), "Mobile\\Scripts\\");
                // With a debugger attached, the script is read from a fixed source-tree folder
                // instead of the installed app folder.
                if (Debugger.IsAttached)
                    scriptPath = @"D:\Git-Consumer\Source\Repos\Consumer-Git\PDV\WindowsApp\Mobile\Scripts\";

                // iniciar is interpolated as True or False, giving for example -Iniciar True.
                // scriptPath ends with a backslash, so the file name is appended directly. Bypass
                // lets the script run whatever the execution policy is.
                var command = $"{powerShell} -noprofile -executionpolicy bypass -file \"{scriptPath}IniciarPararSite.ps1\" -Iniciar {iniciar}";

                CommandHelper cmdHelper = new CommandHelper();
                return new SingleResponse<CommandResponse>(cmdHelper.ExecuteCommandCmd(command, false));
            }
            catch (Exception e)
            {
                return new SingleResponse<CommandResponse>(e);
            }
        }

        public static IExecutionResponse ExcluirArquivoComanda()
        {
            try
            {
                // A missing file counts as success, so the call can be repeated.
                if (File.Exists(FbConfigMobile.Path))
                {
                    File.Delete(FbConfigMobile.Path);
                }
                return new ExecutionResponse();
            }
            catch (Exception e)
            {
                // Errors such as access denied come back as a failed response instead of being
                // thrown.
                return new ExecutionResponse(e);
            }
        }
    }
}
