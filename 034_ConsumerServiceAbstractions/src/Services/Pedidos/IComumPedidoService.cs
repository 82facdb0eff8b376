/*
 * Order queue and message contract: the GerenciarFila methods take an order code plus a status,
 * reason or collaborator, while the CriarMensagem methods create notification, processing,
 * printing or CRM messages.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Pedidos.ComumPedidoModels;

namespace Consumer.ServiceAbstractions.Services.Pedidos
{
    public interface IComumPedidoService
    {
        IExecutionResponse GerenciarFilaEnvio(int codPedido);

        IExecutionResponse GerenciarFilaEntregador(int codPedido, int codColaborador);

        /// <summary>
        /// Takes no collaborator code, unlike GerenciarFilaEntregador, so the implementation
        /// decides which entregador is used.
        /// </summary>
        IExecutionResponse GerenciarFilaEnvioComEntregadorAtual(int codPedido);

        IExecutionResponse GerenciarFilaStatus(int codPedido, string status);

        IExecutionResponse GerenciarFilaFinalizacao(int codPedido);

        IExecutionResponse GerenciarFilaCancelamentoPedido(int codPedido, string motivo);

        IExecutionResponse CriarMensagemNotificacao(int codPedido, MensagemNotificacaoParam param);

        IExecutionResponse CriarMensagemProcessamento(ProcessamentoPedidoInfo info);

        IExecutionResponse CriarMensagemImpressao(ImpressaoPedidoInfo info);

        IExecutionResponse CriarMensagemNovoPedidoCrm(int codPedido);
    }
}
