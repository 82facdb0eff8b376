/*
 * Holds the IVA setting: on/off and a decimal percentage.
 */
namespace Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels
{
    public class IvaConfig
    {
        public bool Ativo { get; set; }
        public decimal Percentual { get; set; }
    }
}
