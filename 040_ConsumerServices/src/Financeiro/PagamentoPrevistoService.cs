/*
 * Two classes with properties only and no logic. ParametroEstorno groups a user code, two boolean
 * flags, an origin string and a note. PagamentoPrevistoInfoModel groups the codes, amount, card
 * fields, authorization number and note of one payment. The order code, change, card operator,
 * credentialing company code and registering user can be null there, and the rest cannot.
 */
using CALVONO.Common;
using CALVONO.Consumer.Data.Entities;
using System.Data.Entity;
using Consumer.CommonObjects.Logging;

namespace Consumer.Services.Financeiro
{
    public class ParametroEstorno
    {
        public int CodigoUsuario { get; set; }

        public bool RemoverRecebimento { get; set; }

        public bool RemoverReferenciaPedidoEstorno { get; set; }

        public string Origem { get; set; }

        public string Observacao { get; set; }
    }

    public class PagamentoPrevistoInfoModel
    {
        public int Codigo { get; set; }

        public int? CodigoPedido { get; set; }

        public int CodigoFormaPagamento { get; set; }

        public decimal Valor { get; set; }

        public decimal? ValorTroco { get; set; }

        public short? OperadoraCartao { get; set; }

        public string OperadoraCartaoNome { get; set; }

        public string Observacao { get; set; }

        public int? CodigoUsuarioCadastro { get; set; }

        public bool PrePago { get; set; }

        public short? CodigoCredenciadoraCartao { get; set; }

        public string NumeroAutorizacao { get; set; }
    }
}
