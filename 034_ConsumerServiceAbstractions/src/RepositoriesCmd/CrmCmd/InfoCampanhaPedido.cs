/*
 * Holds campaign order totals: clients, orders and summed order value.
 */
namespace Consumer.ServiceAbstractions.RepositoriesCmd.CrmCmd
{
    public class InfoCampanhaPedido
    {
        public int NumeroClientes { get; set; }
        public int NumeroPedidos { get; set; }
        public decimal SomaValorTotal { get; set; }
    }
}
