/*
 * Short history row: the order code, a nullable closing time and a nullable total value.
 */
using System;

namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
	public class HistoricoPedidoModel
    {
		public int Codigo { get; set; }
        public DateTime? FechadoEm { get; set; }
        public decimal? ValorTotal { get; set; }
    }
}
