/*
 * Available table identified only by its number; the parameterless constructor leaves the number
 * at 0.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
	public class MesasDisponiveis
	{
		public int Numero { get; set; }

		public MesasDisponiveis()
		{

		}

		public MesasDisponiveis(int numero)
		{
			this.Numero = numero;
		}
	}
}
