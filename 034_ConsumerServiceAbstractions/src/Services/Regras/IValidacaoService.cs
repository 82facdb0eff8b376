/*
 * Contract for four operations keyed by an integer order or collaborator code, each returning its
 * outcome as a SingleResponse<bool>.
 */
using Consumer.CommonObjects.Responses;

namespace Consumer.ServiceAbstractions.Services.Regras
{
    public interface IValidacaoService
    {
        SingleResponse<bool> EnviarPedidoApiParceiro(int codPedido);
        SingleResponse<bool> EnviarPedidoAppEntregador(int codPedido);
        SingleResponse<bool> FinalizarPedidoAppEntregador(int codPedido);
        SingleResponse<bool> ValidarEntregadorAppEntregador(int codColaborador);
    }
}
