/*
 * A main item group with an ordered child sequence that starts empty, plus optional parent item
 * and campaign codes and a text for a send error. The second constructor sets only Principal.
 */
using Consumer.Common.Misc.Sequences;
using CALVONO.Common;
using System;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{

    [Serializable]
    public class ItemEstruturaModel : IItemEstrutura<ItemGrupoModel>
    {
        public int? CodigoItemPai { get; set; }
        public int? CodigoCampanhaContato { get; set; }

        public ItemEstruturaModel()
        {
        }
        public ItemEstruturaModel(ItemGrupoModel principal)
        {
            Principal = principal;
        }
        public ItemGrupoModel Principal { get; set; }
        public SequenceList32<ItemGrupoModel> Filhos { get; set; } = new SequenceList32<ItemGrupoModel>();

        public string ErroEnvio { get; set; }
    }

}
