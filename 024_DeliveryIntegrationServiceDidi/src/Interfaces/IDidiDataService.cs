/*
 * Declares order conversion: two mappings from one OrderItem to lists of Domain.Models.Item,
 * conversion of an OrderInfo into a PedidoModel, and CriarPedido, which returns a nullable int.
 */
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.Responses;
using System.Collections.Generic;

namespace DeliveryIntegration.Service.Didi
{
    public interface IDidiDataService
    {
        IList<DeliveryIntegration.Domain.Models.Item> DidiParaConsumerProdutoPadrao(OrderItem itemDidi);
        List<DeliveryIntegration.Domain.Models.Item> MapearItemDidi(OrderItem itemDidi);
        int? CriarPedido(OrderInfo pedidoDidi, PedidoModel pedidoConsumer, CriarPedidoParam param);
        PedidoModel ConverterPedidoDidiEmPedidoConsumer(OrderInfo orderDetails);
    }
}
