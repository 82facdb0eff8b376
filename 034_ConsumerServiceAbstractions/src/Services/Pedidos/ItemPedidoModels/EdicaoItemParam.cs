/*
 * Item edit parameters; adds nothing to the inherited change options.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    public class EdicaoItemParam : AlteracaoItemParam
    {
    }
}
