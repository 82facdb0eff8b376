/*
 * Payment details for an order, plus a shorter display shape. PagamentoInfoModel holds the amount,
 * the method code and optional card, terminal, fiscal and transaction references, each nullable so
 * that absence is explicit, along with an origin and two flags. PagamentoVisaoModel combines
 * method and operator into one text.
 */
using CALVONO.Common;

namespace Consumer.ServiceAbstractions.Services.Financas.PagamentoModels
{
    public class PagamentoInfoModel
    {
        public int? CodigoPedido { get; set; }
        public int? CodigoCaixa { get; set; }
        public int CodigoFormaPagamento { get; set; }
        /// <summary>
        /// CodigoFormaPagamento and Valor are the only non-nullable numeric fields, so they read as
        /// zero when unset.
        /// </summary>
        public decimal Valor { get; set; }
        public short? OperadoraCartao { get; set; }
        public string NumeroAutorizacao { get; set; }
        public long? NsuTransacao { get; set; }
        public string IdTransacao { get; set; }
        public short? NroParcelas { get; set; }
        public int? CodSolicPagtoFiscal { get; set; }
        public long? CodTefTranPayGo { get; set; }
        public string Observacao { get; set; }
        public string Adquirente { get; set; }
        public string Bandeira { get; set; }
        public decimal? ValorTroco { get; set; }
        public bool PrePago { get; set; }
        public int? CodigoPos { get; set; }
        public short? CodigoEstacao { get; set; }
        public int? CodSolicPagto { get; set; }
        public PedidoOrigens Origem { get; set; }
        public short? CodigoCredenciadoraCartao { get; set; }
        public bool IntegradoAutomacao { get; set; }
    }
    public class PagamentoVisaoModel
    {
        public int Codigo { get; set; }
        public string FormaPagamentoOperadoraCartao { get; set; }
        public decimal Valor { get; set; }
        public string Observacao { get; set; }
    }
}
