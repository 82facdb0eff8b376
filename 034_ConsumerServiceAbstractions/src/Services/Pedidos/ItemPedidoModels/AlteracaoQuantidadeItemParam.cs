/*
 * Item change parameters that carry the quantity to set.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    public class AlteracaoQuantidadeItemParam : AlteracaoItemParam
    {
        public decimal NovaQuantidade { get; set; }
    }
}
