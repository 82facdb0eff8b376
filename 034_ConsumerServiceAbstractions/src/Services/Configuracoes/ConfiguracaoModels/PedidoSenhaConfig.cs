/*
 * Holds the password options: on/off, a module string and one flag per module.
 */
namespace Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels
{
    public class PedidoSenhaConfig
    {
        public bool UtilizaSenha { get; set; }
        /// <summary>
        /// Kept next to the four per-module flags; nothing here keeps the two in step.
        /// </summary>
        public string ModulosSenha { get; set; }
        public bool ModuloCaixa { get; set; }
        public bool ModuloBalcao { get; set; }
        public bool ModuloDelivery { get; set; }
        public bool ModuloMesasComandas { get; set; }
    }
}
