/*
 * Two plain parameter holders for external services. The first carries environment, CNPJ, group
 * and credentials, and AutorizacaoExtension reads it to build the Basic token. The second carries
 * environment, address and port.
 */
using CALVONO.Common.Fiscal;

namespace MelvoLix
{
    public class ParametroServicoTecnoSpeed
    {
        public TiposAmbiente TipoAmbiente { get; set; }
        public string Cnpj { get; set; }
        public string Grupo { get; set; }
        public string Usuario { get; set; }
        public string Senha { get; set; }
    }

    public class ParametroServicoNeverStop
    {
        public TiposAmbiente TipoAmbiente { get; set; }
        public string Endereco { get; set; }
        public string Porta { get; set; }
    }
}
