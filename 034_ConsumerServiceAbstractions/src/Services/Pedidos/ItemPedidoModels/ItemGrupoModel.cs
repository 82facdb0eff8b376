/*
 * Pairs one ItemModel with a sequence of complement items. Complementos has no initializer, so it
 * is null until set.
 */
using Consumer.Common.Misc.Sequences;
using CALVONO.Common;
using System;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    [Serializable]
    public class ItemGrupoModel : IItemComplemento<ItemModel>
    {
        public ItemGrupoModel()
        {
        }
        public ItemGrupoModel(ItemModel item)
        {
            Item = item;
        }
        public ItemModel Item { get; set; }
        public SequenceList32<ItemModel> Complementos { get; set; }
    }
}
