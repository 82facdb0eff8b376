/*
 * Types for the delivery overview. CardsPainel holds the headline counts and values plus a
 * per-channel breakdown, and CanalInfo holds one channel's figures. The FormaPagamento types carry
 * totals and shares per payment method. CanalInfo.TicketMedio is the only computed value; every
 * other field is stored as given.
 */
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Financas.MeuDelivery
{
    public class CardsPainel
    {
        public int QtdePedidosDelivery { get; set; }
        public decimal? ValorTotalFaturado { get; set; }
        public decimal TicketMedio { get; set; }
        public int QtdePedidosCancelados { get; set; }
        public decimal? TotalDescontos { get; set; }
        public Dictionary<string, CanalInfo> PedidosPorCanal { get; set; } = new Dictionary<string, CanalInfo>();
    }

    public class CanalInfo
    {
        public int QuantidadePedidos { get; set; }
        public decimal? ValorTotal { get; set; }
        public decimal PercentualValor { get; set; }
        public decimal PercentualQuantidade { get; set; }
        /// <summary>
        /// Example: a ValorTotal of 150 over a QuantidadePedidos of 3 gives 50. A null ValorTotal
        /// counts as 0, and a zero count returns 0 rather than dividing by zero, which would throw
        /// for decimal.
        /// </summary>
        public decimal TicketMedio => QuantidadePedidos > 0 ? ValorTotal.GetValueOrDefault() / QuantidadePedidos : 0;
    }

    public class FormaPagamentoResult
    {
        public decimal? ValorTotal { get; set; }
        public string FormaPagamento { get; set; }
    }

    public class FormaPagamentoPainel
    {
        public decimal? ValorTotalGeral { get; set; }
        public Dictionary<string, FormaPagamentoInfo> DetalhesPorFormaPagamento { get; set; } = new Dictionary<string, FormaPagamentoInfo>();
    }

    public class FormaPagamentoInfo
    {
        public decimal? ValorTotal { get; set; }
        public decimal? PercentualValor { get; set; }
    }
}
