/*
 * Carries a ClienteCashbackUso list, which stays null unless assigned, for cashback use.
 */
using Consumer.ServiceAbstractions.Services.Promocoes.FidelidadeModels;
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Pedidos.VendaModels
{
	public class UtilizacaoCashbackParam
	{
		public List<ClienteCashbackUso> Lista { get; set; }
	}
}
