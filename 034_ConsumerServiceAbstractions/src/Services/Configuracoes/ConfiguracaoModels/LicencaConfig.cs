/*
 * Holds the license data: two manager codes, a token and a free-trial check flag.
 */
namespace Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels
{
    public class LicencaConfig
    {
        public int? CodigoClienteGestor { get; set; }
        public int? CodigoComputadorGestor { get; set; }

        /// <summary>
        /// Stored as a plain string with no format check.
        /// </summary>
        public string Token65 { get; set; }

        public bool ChecarAtivacaoAssinaturaGratisXDias { get; set; }
    }
}
