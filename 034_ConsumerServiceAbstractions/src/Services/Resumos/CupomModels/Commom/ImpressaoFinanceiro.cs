/*
 * Carries a receipt's payment totals and three lists of ImpressaoPagamento entries, each starting
 * empty so callers can append without null checks. The total paid and the total paid in cash are
 * plain decimals. The credit, change, difference, account balance and per-person values are
 * nullable and may be absent.
 */
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Resumos.CupomModels.Commom
{
    public class ImpressaoFinanceiro
    {
        public decimal TotalPago { get; set; }
        public decimal? TotalFiado { get; set; }
        public decimal TotalPagoDinheiro { get; set; }
        public decimal? ValorTroco { get; set; }
        public decimal? TotalDiferenca { get; set; }
        public string NomeFiado { get; set; }
        public decimal? SaldoAtualContaCorrente { get; set; }
        public decimal? ValorPorPessoa { get; set; }
        public List<ImpressaoPagamento> Pagamentos { get; set; } = new List<ImpressaoPagamento>();
        public List<ImpressaoPagamento> PrePagos { get; set; } = new List<ImpressaoPagamento>();
        public List<ImpressaoPagamento> Previstos { get; set; } = new List<ImpressaoPagamento>();
    }

    public class ImpressaoPagamento
    {
        public CALVONO.Common.FormasPagamento FormasPagamento { get; set; }
        public string Descricao { get; set; }
        public decimal Valor { get; set; }
        public string OperadoraCartao { get; set; }
        public string Observacao { get; set; }
        /// <summary>
        /// Each payment carries its own optional change value beside the summary-level ValorTroco.
        /// </summary>
        public decimal? ValorTroco { get; set; }
    }
}
