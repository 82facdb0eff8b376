/*
 * Kinds of item removal: Exclusao is 0, and Alteracao follows as 1.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    public enum TiposRemocaoItem
    {
        Exclusao = 0, Alteracao
    }
}
