/*
 * Wide history row that extends PedidoBase with a breakdown of values, a rating and comment,
 * customer and delivery address data, integration ids, a payment summary and invoice data. Most of
 * these are nullable values or preformatted strings.
 */
using System;

namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
	public class PedidoHistoricoInfo : PedidoBase
	{
        /// <summary>
        /// The monetary parts are nullable, so a missing part stays different from a zero amount.
        /// </summary>
        public decimal? ValorTotalItens { get; set; }
        public decimal? ValorServico { get; set; }
        public decimal? ValorEntrega { get; set; }
        public decimal? ValorIva { get; set; }
        public decimal? ValorDesconto { get; set; }
        public decimal? ValorTroco { get; set; }
        public int Nota { get; set; }
        public string ComentarioAtendimentoQrCode { get; set; }
        /// <summary>
        /// Text forms of type, status and origin sit beside the enum fields inherited from
        /// PedidoBase.
        /// </summary>
        public string Tipo { get; set; }
        public bool Excluido { get; set; }
		public string Status { get; set; }

        public string NomeCliente { get; set; }
        public string Telefone { get; set; }
        public string Origem { get; set; }
        public string ObservacaoDelivery { get; set; }
        public string NomeCupom { get; set; }
        public string DescricaoTipoEntrega { get; set; }
        public DateTime? EntregaPrevistaEm { get; set; }


		//Endereço
        public string Endereco { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public string UF { get; set; }

		public string DisplayId { get; set; }
		public string OriginalId { get; set; }

		/// <summary>
		/// Payment descriptions and CodigosCaixa each arrive as one string, not as a list.
		/// </summary>
		public string DescricoesFormaPagamento { get; set; }
		public string CodigosCaixa { get; set; }

        public decimal? TotalPago { get; set; }

		/// <summary>
		/// Invoice series, number and NotaEmitida are strings; only the emission time has a typed
		/// value.
		/// </summary>
		public string NFSerie { get; set; }
		public string NFNumero { get; set; }
		public string NotaEmitida { get; set; }
		public DateTime? NFDataHoraEmissao { get; set; }
	}
}
