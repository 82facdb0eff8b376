/*
 * Holds the tip settings: on/off, two product codes and a percentage limit.
 */
namespace Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels
{
    public class GorjetaConfig
    {
        public bool Ativo { get; set; }

        public int? CodigoProdutoGorjeta { get; set; }

        public int? CodigoProdutoGorjetaExcedente { get; set; }

        /// <summary>
        /// Whole percent as an int; zero when not set.
        /// </summary>
        public int LimitePercentualGorjeta { get; set; }
    }
}
