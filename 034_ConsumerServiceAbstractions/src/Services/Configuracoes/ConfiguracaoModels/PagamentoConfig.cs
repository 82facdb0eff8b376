/*
 * Holds two payment flags: planned payment and card/Pix info required.
 */
namespace Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels
{
    public class PagamentoConfig
    {
        public bool HabilitaPagamentoPrevisto { get; set; }
        public bool ExigirInfoPagtoCartaoPix { get; set; }
    }
}
