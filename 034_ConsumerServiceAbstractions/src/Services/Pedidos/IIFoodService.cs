/*
 * Single check that returns a boolean for one order code.
 */
using Consumer.CommonObjects.Responses;

namespace Consumer.ServiceAbstractions.Services.Pedidos
{
    public interface IIFoodService
    {
        SingleResponse<bool> VerificarItensPendentes(int codPedido);
    }
}
