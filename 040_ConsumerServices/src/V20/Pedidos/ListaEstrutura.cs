/*
 * Names a SequenceList32 of ItemEstruturaModel items; it adds no members.
 */
using Consumer.Common.Misc.Sequences;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;

namespace Consumer.Services.V20.Pedidos
{
    public class ListaEstrutura : SequenceList32<ItemEstruturaModel>
    {
    }
}
