// Stand-in for the Windows desktop helper that checks whether a Windows service is installed
// and running. This machine has no Windows services, so the answer is always "not installed".
using Consumer.Abstractions.Services;

namespace Consumer.WindowsDesktop.Services
{
    public static class GlobalService
    {
        public static VerificacaoServicoViewModel VerificarServicoInstaladoWindows(string serviceName)
        {
            return new VerificacaoServicoViewModel { Existe = false, EmExecucao = false };
        }
    }
}
