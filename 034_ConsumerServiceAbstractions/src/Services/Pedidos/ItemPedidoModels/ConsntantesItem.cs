/*
 * Holds one static, writable integer that stays zero until something assigns it.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    public class ConsntantesItem
    {
        public static int ObservacaoTexto;
    }
}
