/*
 * Turns delivery-integration records into the order service's integration view. Both overloads
 * pass through PedidoIntegracaoModel and then map that to IntegracaoInfoModel, so the result holds
 * only what the second copy carries over from the intermediate model.
 */
using Consumer.ServiceAbstractions.Services.Pedidos.IntegracaoPedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.Services.PedidoOnline;
using DeliveryIntegration.Domain.Entities;
using CALVONO.Common.Extensions;

namespace Consumer.Services.V20.Pedidos
{
    public static class MapperIntegracao
    {
        public static IntegracaoInfoModel MapPedidoIntegracao(this vmPedidoProvider source)
            => source.MapObject<PedidoIntegracaoModel>().MapObject<IntegracaoInfoModel>();

        /// <summary>
        /// The ID and the canceled and shippable flags are set on the intermediate model before the
        /// second copy so that copy can carry them. The origin provider is built afterwards from
        /// DELIVERYHUBPROVIDER, which is read without a null check.
        /// </summary>
        public static IntegracaoInfoModel MapPedidoIntegracao(this OrderIntegration source)
        {
            PedidoIntegracaoModel pedidoIntegracaoModel = source.MapObject<PedidoIntegracaoModel>();

            pedidoIntegracaoModel.OrderId = source.ID;
            pedidoIntegracaoModel.Cancelado = source.ISCANCELED;
            pedidoIntegracaoModel.PermiteEntrega = source.ISSHIPPABLE;

            IntegracaoInfoModel integracaoPedidoModel = pedidoIntegracaoModel.MapObject<IntegracaoInfoModel>();

            integracaoPedidoModel.ProvedorOrigem = new ServiceAbstractions.Services.Pedidos.VendaModels.ProvedorOrigemModel
            {
                Codigo = source.DELIVERYHUBPROVIDER.ID,
                Nome = source.DELIVERYHUBPROVIDER.NAME,
            };

            return integracaoPedidoModel;
        }

        /// <summary>
        /// The name, quantity, price, review flag and update time are assigned explicitly, and the
        /// fault details become the observation.
        /// </summary>
        public static ItemNaoIntegradoModel MapItemNaoIntegrado (this OrderIntegrationFaultItem source)
        {
            ItemNaoIntegradoModel itemModel = source.MapObject<ItemNaoIntegradoModel>();
            itemModel.Nome = source.NAME;
            itemModel.Quantidade = source.QUANTITY;
            itemModel.Preco = source.PRICE;
            itemModel.Revisado = source.REVIEWED;
            itemModel.DataUpdate = source.UPDATEDAT;
            itemModel.Observacao = source.FAULTDETAILS;
            return itemModel;
        }
    }
}
