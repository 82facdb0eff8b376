/*
 * Sales queries. Seven of the ten methods take an ISelectParam: order info, delivery info, order
 * codes, launched items, PedidoJsonInfo rows and the data for promotion validation of an item.
 */
using System.Collections.Generic;

using Consumer.Abstractions.Data.V2.Repositories;

namespace Consumer.ServiceAbstractions.RepositoriesCmd
{
    public interface IVendaCmdRepository : IRepository
    {
        IEnumerable<VendaCmd.PedidoInfo> SelecionarPedido(ISelectParam selParam);

        IEnumerable<VendaCmd.PedidoDeliveryInfo> SelecionarPedidoDelivery(ISelectParam selParam);

        IEnumerable<int> SelecionarPedidoCodigo(ISelectParam selParam);

        IEnumerable<int> SelecionarPedidoCodigoPrimeiro(ISelectParam selParam);

        IEnumerable<int> SelecionarItensLancados(ISelectParam selParam);

        IEnumerable<VendaCmd.PedidoJsonInfo> SelecionarPedidosRemoverJson(ISelectParam selParam);

        VendaCmd.ItemPedidoValidacaoPromocao SelecionarItemPedidoValidacao(ISelectParam selParam);

        /// <summary>
        /// These three removals each take one order code and return int?, one for each integration
        /// source: OrderIntegration, MeldaNia and IFood.
        /// </summary>
        int? RemoverJsonPedidoOrderIntegration(int codPedido);

        int? RemoverJsonPedidoMeldaNia(int codPedido);

        int? RemoverJsonPedidoIFood(int codPedido);
    }
}
