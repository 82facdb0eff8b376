/*
 * Serializable link between a local order id and an external provider's merchant, original and
 * display ids, with cancellation and delivery flags.
 */
using System;

namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
	[Serializable]
	public class PedidoIntegracaoModel
    {
		public int OrderId { get; set; }
		public string Provider { get; set; }
		public string MerchantId { get; set; }
		public string OriginalId { get; set; }
		public string DisplayId { get; set; }
		public bool Cancelado { get; set; }
        public bool PermiteEntrega { get; set; }
    }
}
