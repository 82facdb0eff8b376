/*
 * Holds the order handling options: assigning users to new orders, empty-order cleanup, available
 * numbers, service fee, printing triggers, password use, wizard rules, pizza pricing, scale
 * capture, cancel behaviour and the default delivery driver. Each member is a plain auto-property,
 * so how they combine is decided by the code that reads them. Some names repeat in other classes,
 * such as UtilizaSenha and ModulosSenha in PedidoSenhaConfig, and those hold separate values.
 */
using Consumer.ServiceAbstractions.Services.All;
using System.Collections.Generic;
namespace Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels
{
    public class PedidoConfig
    {
        public bool AtribuiUsuarioNovoPedido { get; set; }
        public bool AtribuiUsuarioNovoPedidoEntregador { get; set; }
        public bool RemovePedidoVazioAutomatico { get; set; }
        /// <summary>
        /// No initializer, so it is null, not empty, until assigned.
        /// </summary>
        public List<int> NumerosDisponiveis { get; set; }
        /// <summary>
        /// Nullable; null means no service fee percentage is set, while 0 is a real value.
        /// </summary>
        public int? PercentualTaxaServico { get; set; }
        public bool ImprimeContaAoMarcarFechamento { get; set; }
        public bool ImprimeCupomCancelamento { get; set; }
        public bool ObrigatorioUsarWizard { get; set; }
        /// <summary>
        /// Enum value; reads as the enum's zero member when not set.
        /// </summary>
        public OpcoesSenha Opcao { get; set; }
        public bool SolicitarSenhaCardapioDigital { get; set; }
        public bool UtilizaSenha { get; set; }
        /// <summary>
        /// Stored as one string; its layout is not checked here.
        /// </summary>
        public string ModulosSenha { get; set; }
        public bool CobraPizzaMaiorValor { get; set; }
        public bool HabilitarCapturaManualBalanca { get; set; }
        public bool ImprimeContaAposCozinhaDelivery { get; set; }
        public bool ImprimeContaAposAtendimentoDelivery { get; set; }

        public bool AlteraEmProducaoAposImpressao { get; set; }

        public bool CobrarTaxaServicoPedidoBalcao { get; set; }

        public bool CancelarPedidoSemAbrirTela { get; set; }
        public bool VincularRespostasWizardItemPai { get; set; }

        /// <summary>
        /// Non-nullable; zero when no default driver is set.
        /// </summary>
        public int CodigoEntregadorPadraoDelivery { get; set; }
    }
}
