/*
 * Delivery details for an order: client and fee codes, expected and scheduled times, delivery
 * type, online origin and provider, address, status, items that were not integrated, and provider
 * flags for cancellation, outsourced delivery and cancellation disputes.
 */
using CALVONO.Common;
using System;
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Pedidos.VendaModels
{
	public class DeliveryInfoModel
	{
		public bool Editavel { get; set; }
		public int? CodigoCliente { get; set; }		
		/// <summary>
		/// EnderecoDeliveryModel also has a CodigoTaxaEntrega, so a fee code can appear at both
		/// levels.
		/// </summary>
		public int? CodigoTaxaEntrega { get; set; }
        public DateTime? EntregaPrevistaEm { get; set; }
        public EntregaTipos TipoEntregaEnum { get; set; }
        public OrigensPedidoOnline OrigemPedidoOnline { get; set; }
        public ProvedorOrigemModel ProvedorOrigem { get; set; }

        public string Observacao { get; set; }
		public EnderecoDeliveryModel EnderecoDelivery { get; set; }
		public StatusDeliveryModel StatusDelivery { get; set; }

		public DateTime? AgendadoPara { get; set; }

        /// <summary>
        /// Left null until assigned, and written with its fully qualified integration model type.
        /// </summary>
        public IEnumerable<Services.Pedidos.IntegracaoPedidoModels.ItemNaoIntegradoModel> ItensNaoIntegrados { get; set; }

        #region Integração

        public bool CanceladoProvedor { get; set; }
        public bool PermiteEntregaTerceirizada { get; set; }
        public bool EmDisputaCancelamento { get; set; }

        #endregion
    }
}
