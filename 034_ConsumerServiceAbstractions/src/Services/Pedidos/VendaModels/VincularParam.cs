/*
 * Link requests that share a delivery-inclusion flag, with one subclass for a client code and
 * another for a collaborator code.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.VendaModels
{
	public abstract class VincularParam
	{
		public bool IncluirDelivery { get; set; }
	}

	public class VincularClienteParam : VincularParam
	{
		public int CodigoCliente { get; set; }					
	}

	public class VincularColaboradorParam : VincularParam
	{
		public int CodigoColaborador { get; set; }		
	}
}
