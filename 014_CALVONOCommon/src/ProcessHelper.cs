/*
 * Restarts the machine through the shutdown command, and checks for or kills processes by name.
 * Names are given without the .exe extension, as Process.GetProcessesByName expects.
 */
using System.Diagnostics;
using System.Threading;

namespace CALVONO.Common {
    public class ProcessHelper {
        public static void Restart() {
            Restart(0);
        }

        public static void Restart(int waitSecconds) {
            // /r restarts and /t sets the delay in seconds, so Restart() reboots at once.
            var p = new ProcessStartInfo("shutdown", $"/r /t {waitSecconds}") {
                CreateNoWindow = true,
                UseShellExecute = false
            };
            Process.Start(p);
        }

        public static bool RetornaStatusProcesso(string processo) {
            bool executando = true;

            if (Process.GetProcessesByName(processo).Length == 0) {
                executando = false;
            }
            return executando;
        }

        public static bool EncerrarProcesso(string processo) {
            bool Resultado = false;
            Process[] processes = Process.GetProcessesByName(processo);
            // Kills every process with that name and returns true if at least one was found.
            foreach (Process p in processes) {
                p.Kill();
                Resultado = true;
            }
            return Resultado;
        }

        public static bool EncerrarProcessoWaitForExit(string processo, int timeout = 10000) {
            bool Resultado = false;
            Process[] processes = Process.GetProcessesByName(processo);
            foreach (Process p in processes) {
                p.Kill();
                Thread.Sleep(100);
                p.WaitForExit(timeout);
                // After the timed wait, this loop polls every 100 ms with no limit, so the call
                // can block longer than timeout.
                while (!(p.HasExited))
                    Thread.Sleep(100);
                Resultado = true;
            }
            return Resultado;
        }
    }
}
