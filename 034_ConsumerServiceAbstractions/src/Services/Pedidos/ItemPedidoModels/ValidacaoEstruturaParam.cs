/*
 * Validation options; checking the total is on by default.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    public class ValidacaoEstruturaParam
    {
        public bool ValidarTotal { get; set; } = true;
    }
}
