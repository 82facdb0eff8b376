/*
 * Online order sources: Nenhum is 0, and the other values are explicit and not contiguous.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos
{
    public enum OrigensPedidoOnline
    {
        Nenhum,
        iFood = 4,
        MeldaNia = 5,
        DeliveryHub = 7
    }
}
