/*
 * Two generic item shapes: an item with its complements, and a main item with its children, both
 * held in SequenceList32.
 */
using Consumer.Common.Misc.Sequences;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    public interface IItemComplemento<T>
    {
        T Item { get; set; }
        SequenceList32<T> Complementos { get; set; }
    }

    public interface IItemEstrutura<T>
    {
        T Principal { get; set; }
        SequenceList32<T> Filhos { get; set; }
    }
}
