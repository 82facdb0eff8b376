/*
 * Pairs an order code with its number, which may be null.
 */
namespace Consumer.ServiceAbstractions.Repositories.PedidoModels
{
    public class InfoPedidoNumero
    {
        public int Codigo { get; set; }

        public int? Numero { get; set; }
    }
}
