/*
 * Options for duplicating an item; by default the original is removed and a message is inserted.
 */
using Consumer.ServiceAbstractions.Services.All;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    public class DuplicacaoItemParam : BaseParam
    {
        public bool ExcluirOriginal { get; set; } = true;
        public bool InserirMensagem { get; set; } = true;
    }
}
