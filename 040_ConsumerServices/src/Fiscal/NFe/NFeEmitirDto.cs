/*
 * Carries one order with its totals and state as plain settable properties. Most money fields are
 * nullable decimals, but ValorEntrega and Total are not, so they read zero when unset; Selecionado
 * is a bare flag.
 */
using System;

namespace Consumer.Services.Fiscal.NFe
{
    public class NFeEmitirDto
    {
        public int CodigoPedido { get; set; }
        public DateTime? DataFechamento { get; set; }
        public int? Numero { get; set; }
        public decimal? TotalItens { get; set; }
        public decimal? TotalServico { get; set; }
        public decimal ValorEntrega { get; set; }
        public decimal? TotalDesconto { get; set; }
        public decimal? TotalDescontoIcmsDeson { get; set; }
        public decimal? ValorTroco { get; set; }
        public string NomeColaborador { get; set; }
        public string Tipo { get; set; }
        public decimal Total { get; set; }
        public string Status { get; set; }
        public bool Selecionado { get; set; }
    }
}
