/*
 * Search parameters that add a closing cutoff; if FechadoAte is never set, it holds
 * DateTime.MinValue.
 */
using Consumer.ServiceAbstractions.Services.All;
using System;

namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
	public class PesquisaPedidoJsonParam : PesquisaBaseParam
	{
		public DateTime FechadoAte { get; set; }
	}
}
