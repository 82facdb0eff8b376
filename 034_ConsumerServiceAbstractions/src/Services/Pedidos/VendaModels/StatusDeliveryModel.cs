/*
 * Delivery progress record: delivery type, current status text, a non-nullable start time and
 * nullable timestamps for each later stage.
 */
using CALVONO.Common;
using System;

namespace Consumer.ServiceAbstractions.Services.Pedidos.VendaModels
{
	public class StatusDeliveryModel
	{
		public EntregaTipos TipoEntrega { get; set; }
		public string StatusAtual { get; set; }
		public DateTime IniciadoEm { get; set; }
		public DateTime? PreparoIniciadoEm { get; set; }
		public DateTime? ProntoParaRetiradaEm { get; set; }
		public DateTime? SaiuEntregaEm { get; set; }
		public DateTime? EntregueEm { get; set; }
	}
}
