/*
 * Price calculation contract. It selects an item's prices, optionally relative to a parent product
 * detail, and reads a detail's cost price, which is nullable. It also applies an active promotion
 * to a base price.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.ServiceAbstractions.Services.Produtos.CalculoPrecoModels;
using Consumer.ServiceAbstractions.Services.Promocoes.PromocaoModels;
using System;

namespace Consumer.ServiceAbstractions.Services.Produtos
{
    public interface ICalculoPrecoService
    {
        SingleResponse<PrecosItemModel> SelecionarPreco(ItemModel item, Int32? codProdutoDetalhePai);
        SingleResponse<Decimal?> SelecionarPrecoCusto(Int32 codProdutoDetalhe);
        SingleResponse<Decimal> CalcularPrecoVendaPromo(PromocaoAtiva promo, Decimal precoBase);
    }
}
