using System;
using System.ServiceProcess;
using System.Linq;

namespace CALVONO.Common
{
    /// <summary>
    /// Classe auxiliar. Implementa os métodos padrão para uso em Serviços do Windows.
    /// <para>Existe alguma situação que é necessária para tratar o inicio/parada de serviço do sistema operacional? Coloque aqui!</para>
    /// </summary>
    public class WindowsServiceHelper
    {
        /// <summary>
        /// Estrutura que representa o status da instalação do nome do serviço.
        /// </summary>
        /// <param name="nomeServico"></param>
        /// <returns></returns>
        public static StatusServicoInstalado VerificaServicoInstaladoWindows(String nomeServico)
        {
            // Result kept when no installed service matches the name.
            var statusServico = StatusServicoInstalado.NaoInstalado;

            // The match is a case-insensitive substring, and the first hit wins, so a short name
            // can pick up a different service whose name contains it.
            var serviceController = ServiceController.GetServices()
                                                     .Where(r => r.ServiceName.ToLower().Contains(nomeServico.ToLower()))
                                                     .FirstOrDefault();
            if (serviceController == null)
            {
                return statusServico;
            }
            statusServico = StatusServicoInstalado.Instalado;
            // Any state other than Running, such as StartPending or Paused, is reported as Parado.
            if (serviceController.Status == ServiceControllerStatus.Running)
            {
                statusServico = StatusServicoInstalado.EmExecucao;
            }
            else
            {
                statusServico = StatusServicoInstalado.Parado;
            }
            return statusServico;
        }

    }
}
