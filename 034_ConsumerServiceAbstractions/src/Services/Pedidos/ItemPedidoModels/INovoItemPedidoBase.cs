/*
 * Fields needed to add a new order item: its type, product detail code and name, sale price and
 * quantity, plus an optional unit value and collaborator.
 */
using System;
using CALVONO.Common;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    public interface INovoItemPedidoBase
    {
        PedidoItemTipos TipoItem { get; set; }
        Int32 CodigoProdutoDetalhe { get; set; }
        String NomeProduto { get; set; }
        Decimal PrecoVendaProduto { get; set; }
        Decimal Quantidade { get; set; }
        Decimal? ValorUnitario { get; set; }
        Int32? CodigoColaborador { get; set; }
    }
}
