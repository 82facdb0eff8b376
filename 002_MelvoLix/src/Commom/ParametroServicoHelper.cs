/*
 * Builds connection parameters for the external document service from an environment choice and
 * wraps them in a SingleResponse. Three environment values get hard-coded group, CNPJ, user and
 * password sets. Any other value, including the configuration and real-client options, leaves the
 * model null, yet a response object is still returned.
 */
namespace MelvoLix.Commom
{
    using Consumer.CommonObjects.Responses;

    public class ParametroServicoHelper
    {
        public static SingleResponse<ParametroServicoTecnoSpeed> RetornarAmbienteTecnoSpeed(TiposAmbienteTecnoSpeed ambienteTecnoSpeed)
        {
            ParametroServicoTecnoSpeed parametros = null;
            // The enum aliases that equal the two SAT options reach the same branches as those
            // options.
            if (ambienteTecnoSpeed == TiposAmbienteTecnoSpeed.Teste)
            {
                parametros = new ParametroServicoTecnoSpeed
                {
                    Grupo = "edoc",
                    Cnpj = ConstantesFiscal.CNPJTecnoSpeed,
                    Usuario = "admin",
                    Senha = "<SENHA_TESTE>",
                    TipoAmbiente = CALVONO.Common.Fiscal.TiposAmbiente.Homologacao,
                };
            }
            else if (ambienteTecnoSpeed == TiposAmbienteTecnoSpeed.SatCFeControlID)
            {
                parametros = new ParametroServicoTecnoSpeed
                {
                    Grupo = "GrupoSATID",
                    Cnpj = CnpjTesteTS.CFeControlID,
                    Usuario = "admin",
                    Senha = "<SENHA_MD5_TESTE_SAT>",
                    TipoAmbiente = CALVONO.Common.Fiscal.TiposAmbiente.Producao // Utilizado como identificador de ambiente de Testes do SAT
                };
            }
            else if (ambienteTecnoSpeed == TiposAmbienteTecnoSpeed.SatMFeTanca)
            {
                // The MFe option uses its own group and test CNPJ but also marks the environment
                // as production.
                parametros = new ParametroServicoTecnoSpeed
                {
                    Grupo = "mfe",
                    Cnpj = CnpjTesteTS.MFeTanca,
                    Usuario = "admin",
                    Senha = "<SENHA_TESTE>",
                    TipoAmbiente = CALVONO.Common.Fiscal.TiposAmbiente.Producao
                };
            }

            // The response is built the same way on every path, so a null Model, not the response
            // itself, is what shows that an environment was not handled.
            SingleResponse<ParametroServicoTecnoSpeed> retorno = new SingleResponse<ParametroServicoTecnoSpeed>
            {
                Model = parametros,
            };

            return retorno;
        }
    }
}
