/*
 * Converts an order origin entity to its model entirely through MapObject's automatic property
 * copy, with no field set by hand.
 */
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoOrigemModels;

using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;

using EntITY = CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Pedidos.Mappers
{
    public static class MapperPedidoOrigem
    {
        public static PedidoOrigemModel Map(this EntITY.PEDIDOORIGEM source)
        {
            return source.MapObject<PedidoOrigemModel>();
        }
    }
}
