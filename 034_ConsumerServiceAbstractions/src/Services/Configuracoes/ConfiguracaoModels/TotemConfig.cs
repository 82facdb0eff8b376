/*
 * Holds the kiosk settings: on/off, user, look and welcome text, mode, dine-in and takeaway,
 * ticket printing, card brands and payment types.
 */
namespace Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels
{
    public class TotemConfig
    {
        public bool TotemAtivo { get; set; }
        /// <summary>
        /// An int user code; zero when not set.
        /// </summary>
        public int TotemUsuario { get; set; }
        public string TotemCorDestaque { get; set; }
        public string TotemTema { get; set; }
        public string TotemBoasVindas { get; set; }
        public string TotemModo { get; set; }

        public bool TotemComerAqui { get; set; }
        public bool TotemParaViagem { get; set; }
        public bool TotemImprimirFichasConsumacao { get; set; }

        /// <summary>
        /// All selected brands held in one string.
        /// </summary>
        public string TotemBandeirasSelecionadas { get; set; }

        public bool TotemAtivarDebito { get; set; }
        public bool TotemAtivarCredito { get; set; }

        /// <summary>
        /// The explicit false matches the bool default, so these three act like the other flags.
        /// </summary>
        public bool TotemAtivarAlimentacao { get; set; } = false;

        public bool TotemAtivarRefeicao { get; set; } = false;
        public bool TotemAtivarPix { get; set; } = false;
    }
}
