/*
 * Two-level base for item operations: the first level adds an admin code and a message flag, and
 * the second adds a payment-transfer flag for changes, with both flags starting true.
 */
using Consumer.ServiceAbstractions.Services.All;

namespace Consumer.ServiceAbstractions.Services.Pedidos.VendaModels
{
	public abstract class VendaItemBaseParam : OrigemBaseParam
	{
		public int CodigoUsuarioAdmin { get; set; }
		public bool InserirMensagem { get; set; } = true;
	}

	public abstract class VendaItemBaseAlteracaoParam : VendaItemBaseParam
	{
		public bool TransferirPagamento { get; set; } = true;
	}
}
