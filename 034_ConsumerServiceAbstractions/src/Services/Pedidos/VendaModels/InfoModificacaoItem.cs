/*
 * Print-cancellation flag plus a nullable flag that starts as false rather than null.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.VendaModels
{
	public class InfoModificacaoItem
	{
		public bool ImprimirCancelamento { get; set; }
		public bool? SolicitarCancelamentoMeldaNia { get; set; } = false;
    }
}
