/*
 * Adds one check to both fiscal configuration shapes, the view model and FiscalConfig, with
 * identical logic in each overload.
 */
using CALVONO.Common;
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;

namespace Consumer.Services.Config
{
    public static class ConfigNFCeExtensions
    {
        /// <summary>
        /// Returns true when the state is Santa Catarina or when the environment is Homologacao in
        /// any state, so a São Paulo config in homologation yields true and one in production
        /// yields false.
        /// </summary>
        public static bool VerificarSantaCatarina(this ConfigNFViewModel self)
        {
            bool retorno = false;
            if (
                self.UF == UFSiglasBr.SantaCatarina ||
                self.Ambiente == CALVONO.Common.Fiscal.TiposAmbiente.Homologacao
            )
            {
                retorno = true;
            }
            return retorno;
        }

        public static bool VerificarSantaCatarina(this FiscalConfig self)
        {
            bool retorno = false;
            if (
                self.UF == UFSiglasBr.SantaCatarina ||
                self.Ambiente == CALVONO.Common.Fiscal.TiposAmbiente.Homologacao
            )
            {
                retorno = true;
            }
            return retorno;
        }
    }
}
