/*
 * Single operation that takes a cozinha code, an acao string and a colaborador code.
 */
using Consumer.CommonObjects.Responses;

namespace Consumer.ServiceAbstractions.Services.Pedidos
{
    public interface IMonitorPreparoService
    {
        IExecutionResponse LimparPorCozinha(int codCozinha, string acao, int codColaborador);
    }
}
