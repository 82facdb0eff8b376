/*
 * Builds an AmbienteNFSe for the given environment. It picks the production or homologation base
 * address and passes it through EnderecoManagerSaaS.Ajustar. It then appends a fixed suffix to
 * that base to form each of the six operation URLs.
 */
using CALVONO.Common.Fiscal;

namespace MelvoLix.NFSe
{
    public static class FactoryNFSe
    {
        public static AmbienteNFSe Selecionar(TiposAmbiente tipoAmbiente)
        {
            var ambiente = new AmbienteNFSe { TipoAmbiente = tipoAmbiente };

            // Any other TiposAmbiente value leaves uri empty, so each URL is just its suffix, such
            // as "envia".
            string uri = "";
            switch (tipoAmbiente)
            {
                case TiposAmbiente.Producao:
                    uri = EnderecoManagerSaaS.Ajustar("https://managersaas.tecnospeed.com.br:8081/ManagerAPIWeb/nfse/");
                    break;

                case TiposAmbiente.Homologacao:
                    uri = EnderecoManagerSaaS.Ajustar("https://managersaashom.tecnospeed.com.br:7071/ManagerAPIWeb/nfse/");
                    break;
            }

            ambiente.UrlEnviar = uri + "envia";
            ambiente.UrlResolver = uri + "resolve";
            ambiente.UrlCancelar = uri + "cancela";
            ambiente.UrlDescartar = uri + "descarta";
            ambiente.UrlImprimir = uri + "imprime";
            ambiente.UrlConsultar = uri + "consulta";

            return ambiente;
        }
    }
}
