/*
 * Holds the smart delivery settings: on/off, time limits, refresh rate, pin size and order
 * grouping rules. The unit of each number is given in its name: minutes, seconds or meters.
 */
namespace Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels
{
    public class SmartDeliveryConfig
    {
        public bool Ativo { get; set; } 
        public int TempoLimiteEmMinutos { get; set; } 
        public int AutoAgrupamentoAposSelecionar { get; set; }
        public int TempoAtualizacaoEmSegundos { get; set; }
        public string PinSizeSd { get; set; }
        public string GrupoSugerirPor { get; set; }
        /// <summary>
        /// The two distances are separate settings, both in meters.
        /// </summary>
        public int GrupoDistanciaMaximaEmMetros { get; set; }
        public int GrupoDistanciaUnificarEmMetros { get; set; }
        /// <summary>
        /// Default order count per group; zero when not set.
        /// </summary>
        public int GrupoQtdPedidosPadrao { get; set; }
    }
}
