/*
 * Group types for order item trees. PedidoItemVisaoGrupo pairs a view item with its complements.
 * PedidoItemVisaoEstrutura pairs such a group with child groups. Both start their sequences empty.
 * ItemPedidoGrupo pairs an ItemValorModel with complements but leaves Complementos null until it
 * is assigned.
 */
using Consumer.Common.Misc.Sequences;
using Consumer.ServiceAbstractions.Services.All;
using CALVONO.Common;
using CALVONO.Consumer.Data.Entities;
using System;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    [Serializable]
    public class PedidoItemVisaoGrupo : IItemComplemento<PedidoItemVisaoModel>
    {
        public PedidoItemVisaoModel Item { get; set; }
        public SequenceList32<PedidoItemVisaoModel> Complementos { get; set; } = new SequenceList32<PedidoItemVisaoModel>();
    }

    [Serializable]
    public class PedidoItemVisaoEstrutura : IItemEstrutura<PedidoItemVisaoGrupo>
    {
        public PedidoItemVisaoGrupo Principal { get; set; }
        public SequenceList32<PedidoItemVisaoGrupo> Filhos { get; set; } = new SequenceList32<PedidoItemVisaoGrupo>();
    }

    [Serializable]
    public class ItemPedidoGrupo : IItemComplemento<ItemValorModel>
    {
        public ItemValorModel Item { get; set; }
        public SequenceList32<ItemValorModel> Complementos { get; set; }
    }
}
