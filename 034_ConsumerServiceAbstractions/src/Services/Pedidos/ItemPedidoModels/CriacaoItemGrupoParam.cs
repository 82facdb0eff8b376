/*
 * Options for building TItem groups: active children only by default, a child quantity tied to the
 * parent's, and a callback that maps ITENSPEDIDO rows to TItem.
 */
using Consumer.Common;
using CALVONO.Consumer.Data.Entities;
using System;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    public class CriacaoItemGrupoParam<TItem>
    {
        public bool SomenteFilhosAtivos { get; set; } = true;
        public bool QuantidadeFilhoDependePai { get; set; }
        public decimal? QuantidadePai { get; set; }
        public Func<ITENSPEDIDO, TItem> MapperCallback { get; set; }
    }
}
