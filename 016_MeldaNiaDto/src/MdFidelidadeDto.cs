/*
 * Reports a customer's loyalty balance per campaign together with its statement entries. Each
 * entry records the balance before and after, an optional debit or credit amount, and optionally
 * the Guid and short ID of the order that produced it.
 */
using MeldaNia.Common;
using System;
using System.Collections.Generic;

namespace MeldaNia.Dto
{
    public class MdFidelidadeExtratoDto
    {
        public long Codigo { get; set; }
        public Guid? GuidPedidoOrigem { get; set; }
        public string ShortIdPedidoOrigem { get; set; }
        public DateTime DataInsert { get; set; }
        public decimal SaldoAnterior { get; set; }
        public decimal SaldoFinal { get; set; }
        public decimal? ValorDebito { get; set; }
        public decimal? ValorCredito { get; set; }
        public string Observacao { get; set; }
        public DateTime? DataDelete { get; set; }
    }

    public class MdFidelidadeSaldoDto
    {
        public long Codigo { get; set; }
        public int CodigoCampanhaConsumer { get; set; }
        public string NomeCampanha { get; set; }
        public string TipoCampanha { get; set; }
        public decimal SaldoAtual { get; set; }
        public List<MdFidelidadeExtratoDto> Extrato { get; set; }
    }
}
