/*
 * Records one payment: a date, a form name, a byte document type code and an amount.
 */
using System;

namespace Consumer.Services.Fiscal.UFs.SC
{
    public class PagamentoDto
    {
        public DateTime Data { get; set; }
        public string FormaPagamento { get; set; }
        public byte CodigoTipoDocumento { get; set; }
        public decimal Valor { get; set; }
    }
}
