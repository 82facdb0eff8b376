using CALVONO.Common.Fiscal;

namespace MelvoLix.NFCe
{
    /// <summary>
    /// Informações sobre o ambiente de envio dos dados.
    /// </summary>
    public class AmbienteNFCe : AmbienteBase
    {
        #region Propriedades

        /// <summary>
        /// Only the local setup fills this; the online setup leaves it null.
        /// </summary>
        public string UrlConsultarOffline { get; set; }

        /// <summary>
        /// Only the online setup fills this; the local setup leaves it null.
        /// </summary>
        public string UrlImportar { get; set; }
        public string UrlModo { get; set; }

        #endregion
    }
}
