/*
 * Runs external programs with hidden windows and redirected standard output and error, and packs
 * the exit code, captured text, timing and a status message into a CommandResponse. Both public
 * runners build a ProcessStartInfo and pass it to one private routine. That routine starts the
 * process, reads both streams asynchronously, and waits for the exit and for both end-of-stream
 * signals within a timeout. The CMD runner wraps the command in "cmd.exe /c", uses a fixed
 * 15-minute limit and logs the results. The general runner defaults to cmd.exe and 120 minutes and
 * does no logging. Static helpers resolve the application, System32 and PowerShell paths.
 */
using Consumer.Abstractions.Commands;
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace Consumer.Utils.WindowsDesktop
{
    /// <summary>
    /// Helper para processos com Comandos executados via Process e CMD
    /// </summary>
    public class CommandHelper: ICommandExecutor
    {
        /// <summary>
        /// Set only by the ILogHelper constructor and null otherwise, so every use is guarded.
        /// </summary>
        private readonly ILogHelper loghelper;
        /// <summary>
        /// Set only by the ILogger constructor. Since each constructor sets at most one logger, an
        /// instance logs to one target or to none.
        /// </summary>
        private readonly ILogger logger;

        /// <summary>
        /// With no logger set, WriteLog does nothing, but the commands still run and return full
        /// responses.
        /// </summary>
        public CommandHelper()
        {

        }

        public CommandHelper(ILogHelper log)
        {
            this.loghelper = log;
        }

        public CommandHelper(ILogger logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// Writes to whichever logger is present. With none set, the call has no effect.
        /// </summary>
        private void WriteLog(string content)
        {
            if (loghelper != null)
                loghelper.WriteLine(content);

            logger?.WriteInfo(content);
        }

        /// <summary>
        /// ILogHelper gets the array in one call, while ILogger gets one info entry per element.
        /// </summary>
        private void WriteLog(string[] contents)
        {
            if (loghelper != null)
                loghelper.WriteLines(contents);

            if (logger != null)
                foreach (var content in contents)
                    logger.WriteInfo(content);
        }

        /// <summary>
        /// Executa o comando usando o processo
        /// </summary>
        /// <param name="psInfo"></param>
        /// <param name="timeOut"></param>
        /// <returns></returns>
        private CommandResponse ExecuteProcessInternal(ProcessStartInfo psInfo, TimeSpan timeOut, bool includeStartEndTime)
        {
            // Em milisegundos
            int milliSecondsTimeout = (int)timeOut.TotalMilliseconds;
            CommandResponse response = new CommandResponse();
            // Stamped before the Process is created, so the recorded duration includes process
            // start-up.
            response.StartedAt = DateTime.Now;

            // Output and error collect the lines raised by the async handlers. Message collects
            // the status text this method builds itself.
            StringBuilder output = new StringBuilder();
            StringBuilder error = new StringBuilder();
            StringBuilder message = new StringBuilder();

            // Only ExecuteCommandCmd passes true. ExecuteCommand's message has no start or end
            // lines.
            if (includeStartEndTime)
                message.AppendLine("Início:" + response.StartedAt.ToString());

            using (var process = new Process())
            {
                process.StartInfo = psInfo;

                // WaitForExit with a timeout can return before the async handlers have received
                // all output. These events are set when each stream reports its end, so waiting on
                // them makes the captured text complete.
                using (AutoResetEvent outputWaitHandle = new AutoResetEvent(false))
                {
                    using (AutoResetEvent errorWaitHandle = new AutoResetEvent(false))
                    {
                        process.OutputDataReceived += (sender, e) =>
                        {
                            // A null Data marks the end of the redirected stream. The handler can
                            // run after a timeout has already disposed the event, so
                            // ObjectDisposedException is ignored there.
                            if (e.Data == null)
                            {
                                try { outputWaitHandle.Set(); }
                                catch (ObjectDisposedException) { }
                            }
                            else
                                output.AppendLine(e.Data);
                        };
                        process.ErrorDataReceived += (sender, e) =>
                        {
                            if (e.Data == null)
                            {
                                try { errorWaitHandle.Set(); }
                                catch (ObjectDisposedException) { }
                            }
                            else
                                error.AppendLine(e.Data);
                        };

                        // The handlers are attached before Start, and the Begin*ReadLine calls
                        // must follow Start; calling them earlier throws.
                        process.Start();

                        process.BeginOutputReadLine();
                        process.BeginErrorReadLine();

                        // The three waits short-circuit, and each gets the full timeout. If the
                        // exit wait fails, the stream waits are skipped. In the worst case the
                        // whole check takes three timeouts, for example 45 minutes with the CMD
                        // limit.
                        if (process.WaitForExit(milliSecondsTimeout) && outputWaitHandle.WaitOne(milliSecondsTimeout) && errorWaitHandle.WaitOne(milliSecondsTimeout))
                        {
                            message.AppendLine("Operação finalizada!");
                            message.AppendLine("ExitCode: " + process.ExitCode);

                            // ExitCode and HasExited are copied only on this path. On a timeout
                            // the response keeps their default values and only the timeout line is
                            // added.
                            if (process.HasExited)
                            {
                                // Process completed. Check process.ExitCode here.
                                response.ExitCode = process.ExitCode;
                                response.HasExited = process.HasExited;
                                message.AppendLine("HasExited = true; ");
                            }
                        }
                        else
                        {
                            // The limit is shown in milliseconds, so a 15-minute call reports
                            // 900000.
                            message.AppendLine("Operação excedeu o tempo limite: " + milliSecondsTimeout);
                        }
                    }
                }
            }

            response.FinishedAt = DateTime.Now;

            if (includeStartEndTime)
                message.AppendLine("Término:" + response.FinishedAt.ToString());

            // Holds whatever lines arrived, including partial output when the wait timed out.
            response.Output = output.ToString();
            response.Error = error.ToString();
            response.Message = message.ToString();

            return response;
        }

        /// <summary>
        /// Executa o comando usando CMD
        /// </summary>
        /// <param name="command"></param>
        /// <param name="rodarComoAdministrador"></param>
        /// <returns></returns>
        public CommandResponse ExecuteCommandCmd(string command, bool rodarComoAdministrador = false)
        {
            // Fixed 15 minutes, which becomes 900000 ms in ExecuteProcessInternal.
            var maxProcessTimeout = TimeSpan.FromMinutes(15);

            // C# add reference to namespace System.Diagnostics; This will block and wait for process to finish.
            ProcessStartInfo info = new ProcessStartInfo("cmd.exe", "/c " + command);
            info.CreateNoWindow = true;
            // UseShellExecute must be false for stream redirection to work, and CreateNoWindow
            // keeps the console hidden.
            info.UseShellExecute = false;
            info.RedirectStandardError = true;
            info.RedirectStandardOutput = true;

            if (rodarComoAdministrador)
                info.Verb = "runas";

            // Passing true adds "Início:" and "Término:" lines to the message.
            var response = this.ExecuteProcessInternal(info, maxProcessTimeout, true);

            // Logged in order: output, error, then message. Each is one string, so multi-line
            // output is logged as a single entry.
            this.WriteLog(response.Output);
            this.WriteLog(response.Error);
            this.WriteLog(response.Message);

            return response;
        }

        public CommandResponse ExecuteCommand(string command, string app, CommandExecOptions options)
        {
            // Null options give 120 minutes. Otherwise MinutesTimeout is used, so 5 gives 300000
            // ms.
            var maxProcessTimeout = TimeSpan.FromMinutes(options == null ? 120 : options.MinutesTimeout);

            // Unlike ExecuteCommandCmd, command is passed to cmd.exe as-is, with no "/c" prefix,
            // so the caller supplies any switches.
            if (string.IsNullOrEmpty(app))
                app = "cmd.exe";

            // C# add reference to namespace System.Diagnostics; This will block and wait for process to finish.
            ProcessStartInfo info = new ProcessStartInfo(app, command);
            info.CreateNoWindow = true;
            info.UseShellExecute = false;
            info.RedirectStandardError = true;
            info.RedirectStandardOutput = true;

            // Comparing with true covers null options and leaves Verb unset.
            if (options?.RunAsAdmin == true)
                info.Verb = "runas";

            var response = this.ExecuteProcessInternal(info, maxProcessTimeout, false);

            return response;
        }

        /// <summary>
        /// Retorna o diretório onde está em execução
        /// Antiga função: AppHelper.GetAppPath()
        /// </summary>
        /// <returns></returns>
        public static string GetAppPath()
        {
            string diretorioExecucao = AppDomain.CurrentDomain.BaseDirectory;

            // Adds a trailing backslash so callers can append file names directly: "C:\App"
            // becomes "C:\App\".
            if (!diretorioExecucao.EndsWith("\\"))
                diretorioExecucao += "\\";

            return diretorioExecucao;
        }

        /// <summary>
        /// Retorna o endereço do System32
        /// </summary>
        /// <returns></returns>
        public static string GetSystem32Path()
        {
            string sys32 = Path.Combine(Environment.ExpandEnvironmentVariables("%windir%"), "system32");

            // A 32-bit process on 64-bit Windows is redirected from system32 to SysWOW64. The
            // sysnative alias reaches the real 64-bit folder.
            if (Environment.Is64BitOperatingSystem && !Environment.Is64BitProcess)
                sys32 = Path.Combine(Environment.ExpandEnvironmentVariables("%windir%"), "sysnative");

            return sys32;
        }

        /// <summary>
        /// Retorna o diretório do W.Powershell (x64 ou x86)
        /// </summary>
        /// <returns></returns>
        public static string GetPowerShellPath()
        {
            string powerShell = Path.Combine(GetSystem32Path(), "WindowsPowerShell", "v1.0", "powershell.exe");
            // Falls back to the bare file name, which is resolved through PATH when the process
            // starts.
            if (!File.Exists(powerShell))
                powerShell = "powershell.exe";

            return powerShell;
        }
    }
}
