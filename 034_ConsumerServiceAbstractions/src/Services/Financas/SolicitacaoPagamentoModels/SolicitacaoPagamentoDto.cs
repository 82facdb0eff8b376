/*
 * A stored payment request for an order, with time, method, operator, amount, provider, status and
 * a set of string identifiers, including QR data.
 */
using System;

namespace Consumer.ServiceAbstractions.Services.Financas.SolicitacaoPagamentoModels
{
    /// <summary>
    /// Serializable, so the whole object graph can be serialized with binary or session
    /// serializers.
    /// </summary>
    [Serializable]
    public class SolicitacaoPagamentoDto
    {
        public int Codigo { get; set; }
        public DateTime DataHora { get; set; }
        public int CodPedido { get; set; }
        public int CodigoFormaPagamento { get; set; }
        /// <summary>
        /// Not nullable, unlike CodigoOperadoraCartao in DefinicoesPagamentoPix, so a missing
        /// operator is stored as 0.
        /// </summary>
        public short CodigoOperadoraCartao { get; set; }
        public decimal Valor { get; set; }
        /// <summary>
        /// The identifiers are plain strings with no length limit or format set here.
        /// </summary>
        public string IdPagamento { get; set; }
        public string IdReferencia { get; set; }
        public string IdTransacao { get; set; }
        public string QrTransacao { get; set; }
        public string TipoTransacao { get; set; }
        public string Provedor { get; set; }
        public string Situacao { get; set; }
        public string IdEndToEnd { get; set; }
    }
}
