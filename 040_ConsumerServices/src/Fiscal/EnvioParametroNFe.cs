/*
 * Send parameters for an NFe, with the inherited fiscal model preset to NFe.
 */
using CALVONO.Common.Fiscal;

namespace Consumer.Services.Fiscal
{
    public class EnvioParametroNFe : EnvioParamBase
    {
        public EnvioParametroNFe()
        {
            ModeloFiscal = ModelosDocumentoFiscal.NFe;
        }
    }
}
