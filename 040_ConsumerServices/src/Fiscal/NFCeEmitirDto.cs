/*
 * Summary of an order awaiting emission: order code, closing date, totals, collaborator, type,
 * status and a selection flag.
 */
using System;

namespace Consumer.Services.Fiscal
{
    public class NFCeEmitirDto
    {
        public int CodigoPedido { get; set; }
        public DateTime? DataFechamento { get; set; }
        public decimal? ValorTotalItens { get; set; }
        public decimal? TotalServico { get; set; }
        /// <summary>
        /// ValorEntrega and ValorTotal are non-nullable and default to 0, unlike the nullable
        /// totals around them.
        /// </summary>
        public decimal ValorEntrega { get; set; }
        public decimal? TotalDesconto { get; set; }
        public decimal? TotalDescontoIcmsDeson { get; set; }
        public decimal? ValorTroco { get; set; }
        public decimal ValorTotal { get; set; }
        public string NomeColaborador { get; set; }
        public string Tipo { get; set; }
        public string Status { get; set; }
        public bool Selecionado { get; set; }
    }
}
