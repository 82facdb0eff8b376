/*
 * Abstract holder for one service environment: its environment type, an authorization string and
 * the endpoint URLs for sending, resolving, cancelling, printing and querying documents.
 */
using CALVONO.Common.Fiscal;

namespace MelvoLix
{
    public abstract class AmbienteBase
    {
        #region Properties
        public TiposAmbiente TipoAmbiente { get; set; }
        public string Autorizacao { get; set; }
        public string UrlEnviar { get; set; }
        public string UrlResolver { get; set; }
        public string UrlCancelar { get; set; }
        public string UrlImprimir { get; set; }
        public string UrlConsultar { get; set; }
        #endregion
    }
}
