/*
 * Builds AmbienteNFCe objects that hold the URL for each operation. A base address is chosen, a
 * document-type path is appended, and each operation name is appended to that prefix. The online
 * variant picks a hosted address by environment type, while the local variant points at a host and
 * port taken from ParametroServicoNeverStop. Only the local variant sets UrlConsultarOffline and
 * only the online one sets UrlImportar, which matters to the ServicoTSNFCe methods that read those
 * fields.
 */
using CALVONO.Common.Fiscal;
using System.Text;

namespace MelvoLix.NFCe
{
    /// <summary>
    /// Factory para recuperar configurações dos ambientes.
    /// </summary>
    public static class FactoryNFCe
    {
        #region Ambientes

        /// <summary>
        /// Retorna as configurações de acesso para os ambientes online.
        /// </summary>
        /// <param name="tipoAmbiente">Ambiente Online desejado.</param>
        /// <param name="modeloDocumento">Modelo de documento fiscal.</param>
        public static AmbienteNFCe SelecionarAmbienteOnline(TiposAmbiente tipoAmbiente, ModelosDocumentoFiscal modeloDocumento)
        {
            var url = new StringBuilder();
            var ambiente = new AmbienteNFCe() { TipoAmbiente = tipoAmbiente };

            // A TiposAmbiente value not listed here appends no base address, which leaves URLs
            // such as nfce/envia.
            switch (tipoAmbiente)
            {
                case TiposAmbiente.Homologacao:
                    url.Append(EnderecoManagerSaaS.Ajustar("https://managersaashom.tecnospeed.com.br:7071/ManagerAPIWeb/"));
                    break;

                case TiposAmbiente.Producao:
                case TiposAmbiente.ProducaoRestrita:
                    url.Append(EnderecoManagerSaaS.Ajustar("https://managersaas.tecnospeed.com.br:8081/ManagerAPIWeb/"));
                    break;
            }

            // CFeSAT and CFCe share the cfesat/ path. Any other model except NFCe appends no path
            // segment.
            switch (modeloDocumento)
            {
                case ModelosDocumentoFiscal.NFCe:
                    url.Append("nfce/");
                    break;

                case ModelosDocumentoFiscal.CFeSAT:
                case ModelosDocumentoFiscal.CFCe:
                    url.Append("cfesat/");
                    break;
            }

            string urlOperacao = url.ToString();

            // Operation names are appended straight to the prefix, so the prefix must end with a
            // slash, as it does when built above.
            ambiente.UrlEnviar = urlOperacao + "envia";
            ambiente.UrlResolver = urlOperacao + "resolve";
            ambiente.UrlCancelar = urlOperacao + "cancela";
            ambiente.UrlImprimir = urlOperacao + "imprime";
            ambiente.UrlConsultar = urlOperacao + "consulta";
            ambiente.UrlImportar = urlOperacao + "importa";
            ambiente.UrlModo = urlOperacao + "modo";

            return ambiente;
        }

        /// <summary>
        /// Retorna as configurações de acesso para os ambientes locais.
        /// </summary>
        /// <param name="modeloDocumento">Modelo de documento fiscal.</param>
        public static AmbienteNFCe SelecionarAmbienteLocal(ParametroServicoNeverStop paramServico, ModelosDocumentoFiscal modeloDocumento)
        {
            var url = new StringBuilder();
            var ambiente = new AmbienteNFCe()
            {
                TipoAmbiente = paramServico.TipoAmbiente
            };

            url.Append("http://" + paramServico.Endereco + ":" + paramServico.Porta + "/ManagerAPIWeb/");

            url.Append("nfce/");

            string urlOperacao = url.ToString();

            ambiente.UrlEnviar = urlOperacao + "envia";
            ambiente.UrlResolver = urlOperacao + "resolve";
            ambiente.UrlCancelar = urlOperacao + "cancela";
            ambiente.UrlImprimir = urlOperacao + "imprime";
            ambiente.UrlConsultar = urlOperacao + "consulta";
            ambiente.UrlModo = urlOperacao + "modo";
            // Only the local environment offers an offline query, which ConsultarAsync uses when
            // dados.Offline is set.
            ambiente.UrlConsultarOffline = urlOperacao + "consultaoffline";

            return ambiente;
        }

        #endregion
    }
}
