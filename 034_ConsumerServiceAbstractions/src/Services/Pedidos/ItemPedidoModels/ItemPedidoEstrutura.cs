/*
 * Order item tree: a main ItemPedidoGrupo and an ordered child sequence that starts empty.
 */
using Consumer.Common.Misc.Sequences;
using CALVONO.Common;
using System;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    [Serializable]
    public class ItemPedidoEstrutura : IItemEstrutura<ItemPedidoGrupo>
    {
        public ItemPedidoGrupo Principal { get; set; }
        public SequenceList32<ItemPedidoGrupo> Filhos { get; set; } = new SequenceList32<ItemPedidoGrupo>();
    }
}
