/*
 * Sums order items: item quantity and the total of their values.
 */
namespace Consumer.ServiceAbstractions.RepositoriesCmd.PedidoItem
{
    public class ResumoItens
    {
        public int Quantidade { get; set; }
        public decimal SomaValorTotal { get; set; }
    }
}
