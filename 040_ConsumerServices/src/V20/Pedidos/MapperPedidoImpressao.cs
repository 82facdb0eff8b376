/*
 * Converts a PEDIDOIMPRESSAO print record into an ImpressaoPedidoModel through a single MapObject
 * call, with no property overridden afterwards.
 */
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoImpressaoModels;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Pedidos
{
    public static class MapperPedidoImpressao
    {
        public static ImpressaoPedidoModel Map(this PEDIDOIMPRESSAO source)
        {
            var model = source.MapObject<ImpressaoPedidoModel>();
            return model;
        }
    }
}
