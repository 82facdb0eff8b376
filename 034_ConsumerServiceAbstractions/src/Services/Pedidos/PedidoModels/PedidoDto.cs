/*
 * Order transfer shape built on PedidoBase. It adds item, service, discount, delivery, change, VAT
 * and paid amounts, invoice and recipient document data, a print request, a machine id, record
 * versions, coupon and delivery-group codes, and the nested delivery record.
 */
using Consumer.Common;
using Consumer.ServiceAbstractions.Services.Pedidos.DeliveryModels;
using CALVONO.Common;
using System;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
    [Serializable]
    public class PedidoDto : PedidoBase
    {
        public decimal? ValorTotalItens { get; set; }
        public decimal? PercentualTaxaServico { get; set; }
        public decimal? ValorServico { get; set; }
        public decimal? PercentualDesconto { get; set; }
        public decimal? ValorDesconto { get; set; }
        public decimal? ValorDescontoIcmsDeson { get; set; }
        /// <summary>
        /// Unlike the other amounts this one is not nullable, so an unset delivery fee reads as
        /// zero.
        /// </summary>
        public decimal ValorEntrega { get; set; }
        public decimal? ValorTroco { get; set; }
        public decimal? ValorIva { get; set; }
        public decimal? SubTotalPago { get; set; }

        public bool PossuiNotaEmitida { get; set; }
        public short? TipoDocumentoDestinatario { get; set; }
        [StringLength(20)]
        public string NumeroDocumentoDestinatario { get; set; }
        public bool SolicitouImpressao { get; set; }
        public string MaquinaIdFull { get; set; }
        public short VersaoRegistro { get; set; }
        public short VersaoSincronizada { get; set; }
        public int? CodigoCupom { get; set; }
        public DeliveryDto DeliveryDto { get; set; }
        public int? CodigoGrupoEntrega { get; set; }

        /// <summary>
        /// The new modifier hides a NomeCliente member inherited from PedidoBase, so code typed as
        /// PedidoBase reads the base member and not this one.
        /// </summary>
        new public string NomeCliente { get; set; }
    }
}
