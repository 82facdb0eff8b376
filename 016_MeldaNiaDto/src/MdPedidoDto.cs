/*
 * Represents a placed order. It carries customer, delivery, coupon and status codes with their
 * descriptions, the value totals and the schedule dates. It also nests payments, payment attempts,
 * items, the customer, the delivery address and status history. ShortId is the only member with
 * logic: it falls back to the order Guid when no short code is stored.
 */
using MeldaNia.Common;
using System;
using System.Collections.Generic;
using System.Security.Principal;

namespace MeldaNia.Dto
{
    public class MdPedidoDto
    {
        public MdPedidoDto()
        {

        }
        public long Codigo { get; set; }

        public int ConsumerId { get; set; }
        public int CodigoCardapio { get; set; }
        public int CodigoStatus { get; set; }
        public string DescricaoStatus { get; set; }
        public long CodigoConsumidor { get; set; }
        public long? CodigoConsumidorEndereco { get; set; }
        public int? CodigoTipoEntrega { get; set; }
        public int? CodigoTaxaEntrega { get; set; }
        public int? CodigoCupom { get; set; }
        public string CupomAplicacaoTipo { get; set; }
        public string DescricaoTipoEntrega { get; set; }
        public string DescricaoTaxaEntrega { get; set; }
        public string OrigemTaxaEntrega { get; set; }
        public System.Guid CodigoGuid { get; set; }
        /// <summary>
        /// Backing field for ShortId; it keeps the value exactly as set, so upper-casing happens
        /// only on read.
        /// </summary>
        private string _shortId;
        /// <summary>
        /// Never returns null or empty. With no stored code it returns CodigoGuid formatted by
        /// Guid.ToString(), a 36-character hyphenated string. Otherwise it returns the stored code
        /// upper-cased, so a stored "ab12" reads back as "AB12".
        /// </summary>
        public string ShortId
        {
            get
            {
                if (string.IsNullOrEmpty(_shortId))
                {
                    return this.CodigoGuid.ToString();
                }
                else
                {
                    return _shortId.ToUpper();
                }

            }
            set
            {
                _shortId = value;
            }
        }
        public decimal ValorItens { get; set; }
        public decimal ValorEntrega { get; set; }
        public decimal? ValorCupom { get; set; }
        public decimal? ValorCashback { get; set; }
        public bool Pago { get; set; }
        public string MeioPagamentoOffline { get; set; }
        public string CPFNotaFiscal { get; set; }
        public string Observacao { get; set; }
        public DateTime? DataHoraAgendado { get; set; }
        public DateTime? DataEfetuado { get; set; }
        public DateTime? DataEntregaPrevista { get; set; }
        public DateTime DataInsert { get; set; }

        public List<MdPagamentoDto> MdPagamentosDto { get; set; }

        /// <summary>
        /// Uses the same MdPagamentoDto type as MdPagamentosDto; only the list they sit in
        /// separates attempts from payments.
        /// </summary>
        public List<MdPagamentoDto> MdPagamentosTentativasDto { get; set; }

        public List<MdPedidoItemDto> MdItensDto { get; set; }
        public MdClienteDto MdClienteDto { get; set; }
        public MdEnderecoEntregaDto MdEnderecoEntregaDto { get; set; }

        public List<MdPedidoHistoricoDto> MdHistoricosDto { get; set; }
    }
}
