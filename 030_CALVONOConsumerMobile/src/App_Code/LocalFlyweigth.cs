/*
 * Keeps process-wide caches of the machine information and of the subscription read from the
 * licence service, so repeated calls reuse the first result until a caller passes overwrite or
 * clears the subscription.
 */
using System.Web;
using System.Security.Policy;
using Consumer.CommonObjects.Responses;
using CALVONO.Gestor.Dto;
using Consumer.Utils.WindowsDesktop;
using Consumer.Utils.WindowsDesktop.Licences;
using Consumer.Utils.WindowsDesktop.Extensions;
using Consumer.Utils.Extensions.Logging;

namespace CALVONO.Consumer.Mobile.App_Code
{
    internal class LocalFlyweigth
    {
        public static string ConnectionString { get; set; }
        public static string ConnectionStringEntity { get; set; }

        private static MachineInfo machineInfo;
        private static AssinaturaCompletaDto assinatura;
        public static string SerialHDeCPUeMAC { get; private set; }

        public static MachineInfo GetMachineInfo(string appData, bool overwrite = false)
        {
            if (machineInfo == null || overwrite)
            {
                machineInfo = new Global(AppFacade.Logger, appData).GetMachineInfo();
                // The serial is rebuilt only together with the cached info, so the two describe
                // the same machine.
                SerialHDeCPUeMAC = machineInfo.CriarSerialHDeCPUeMAC();
            }
            return machineInfo;
        }

        public static AssinaturaCompletaDto ObterAssinatura( bool overwrite = false)
        {
            
            if (assinatura == null || overwrite)
            {
                var response = LicenceService.ObterAssinatura(AppFacade.CriarServiceFactory());
                if (!response.Success && AppFacade.Logger != null)
                {
                    AppFacade.Logger.WriteError(response.Message, "ObterAssinatura");
                }
                // The model is stored even when the call failed; if it is null, the next call
                // queries the service again.
                assinatura = response.Model;
            }
            
            return assinatura;
        }

        public static void LimparAssinatura()
        {
            // Forces the next ObterAssinatura call to fetch from the service.
            assinatura = null;

        }
    }
}
