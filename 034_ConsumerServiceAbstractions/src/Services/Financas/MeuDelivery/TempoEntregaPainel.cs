/*
 * Types for a delivery time dashboard. PedidoTempoEntrega is one order with its stage timestamps,
 * delivery type, fee and totals. TempoEntregaPainel holds average times and breakdowns by courier,
 * modality and region. Each timestamp is nullable, so a time between two stages can be taken only
 * when both are set.
 */
using System;
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Financas.MeuDelivery
{
    public class PedidoTempoEntrega
    {
        public int Codigo { get; set; }
        public string Entregador { get; set; }
        public DateTime? DataAbertura { get; set; }
        public DateTime? PreparoIniciadoEm { get; set; }
        public DateTime? ProntoParaRetiradaEm { get; set; }
        public DateTime? SaiuEntregaEm { get; set; }
        public DateTime? EntregueEm { get; set; }
        public DateTime? DataFechamento { get; set; }
        public int CodigoTipoEntrega { get; set; }

        public int? CodigoTaxaEntrega { get; set; }
        public string DescricaoTaxaEntrega { get; set; }

        public decimal? ValorEntrega { get; set; }
        public decimal? ValorTotal { get; set; }
    }

    public class TempoEntregaPainel
    {
        /// <summary>
        /// The averages are ints, so they hold whole units only, and this type does not fix what
        /// the unit is.
        /// </summary>
        public int TempoMedioAtePreparo { get; set; }
        public int TempoMedioPreparo { get; set; }
        public int TempoMedioEntrega { get; set; }
        public int TempoMedioTotal { get; set; }
        /// <summary>
        /// All three dictionaries start empty, so entries can be added without a null check. Their
        /// keys are case-sensitive strings under the default comparer.
        /// </summary>
        public Dictionary<string, EntregadorInfo> PedidosPorEntregador { get; set; } = new Dictionary<string, EntregadorInfo>();
        public Dictionary<string, ModalidadeInfo> PedidosPorModalidade { get; set; } = new Dictionary<string, ModalidadeInfo>();
        public Dictionary<string, RegiaoInfo> PedidosPorRegiao { get; set; } = new Dictionary<string, RegiaoInfo>();
    }

    public class EntregadorInfo
    {
        public int QuantidadePedidos { get; set; }
        public decimal? ValorTotal { get; set; }
    }

    public class ModalidadeInfo
    {
        public int QuantidadePedidos { get; set; }
        public decimal? ValorTotal { get; set; }
        public decimal MediaValorPedido { get; set; }
        /// <summary>
        /// Stored as given. This type does not fix whether a percentage is a fraction or a value
        /// out of 100.
        /// </summary>
        public decimal Percentual { get; set; }
        public decimal? TotalTaxaEntrega { get; set; }
    }

    public class RegiaoInfo
    {
        public int QuantidadePedidos { get; set; }
        public decimal? ValorTotal { get; set; }
        public decimal MediaValorPedido { get; set; }
        public decimal MediaTaxaEntrega { get; set; }
        public decimal Percentual { get; set; }
        public decimal? TotalTaxaEntrega { get; set; }
    }
}
