/*
 * Order origins valued 0 to 2, plus NoveNoveFood, whose value is taken from
 * OrderOriginProvider.Didi.
 */
namespace Consumer.Services.PedidoOnline
{
    public enum OrigemPedidoOnline
    {
        MeldaNia = 0,
        DeliveryHub = 1,
        iFood = 2,
        NoveNoveFood = (int)DeliveryIntegration.Domain.Enumerators.OrderOriginProvider.Didi,
    }
}
