/*
 * Single query that returns a string for one order code.
 */
using Consumer.CommonObjects.Responses;

namespace Consumer.ServiceAbstractions.Services.Pedidos
{
    public interface IMeldaNiaService
    {
        SingleResponse<string> ObterIdentificador(int codPedido);
    }
}
