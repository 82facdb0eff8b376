/*
 * Serializable totals summary: a ValolesVendaModel plus the amount paid and the amount still to
 * pay.
 */
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using System;

namespace Consumer.ServiceAbstractions.Services.Pedidos.VendaModels
{
    [Serializable]
	public class ResumoValoresModel
	{
		public ValolesVendaModel Totais { get; set; }
		public decimal ValorTotalPago { get; set; }
		public decimal ValorRestantePagar { get; set; }
	}
}
