namespace Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;

/// <summary>
/// Names of the deliverer queues; both ends must use the same strings.
/// </summary>
public static class OpcoesFilaEntregador
{
    /// <summary>
    /// Sends orders to the deliverer.
    /// </summary>
    public static string PedidoEnvio => "Pedido-Envio"; // Entrega para envio de pedidos para o entregador

    public static string PedidoFinalizacao => "Pedido-Finalizacao"; // Entrega para finalizar pedido (confirmação de entrega)

    /// <summary>
    /// Used when an order is finished in the store or a route is rejected.
    /// </summary>
    public static string PedidoEntregador => "Pedido-Entregador"; // Recebe quando finalizado na loja ou rota rejeitada

    public static string PedidoCancelado => "Pedido-Cancelado"; // Recebe quando pedido é cancelado

    /// <summary>
    /// Alerts for the deliverer app.
    /// </summary>
    public static string NotificacaoEntregador => "Notificacao-Entregador"; // Para envio de alertas, error ou informações para o entregador no app

    /// <summary>
    /// Makes the app refresh its list of deliverers.
    /// </summary>
    public static string EntregadorNovo => "Entregador-Novo"; // Recebe a informação de um novo usuário que foi registrado no sistema se o o app estiver ativo, para que ele refresh a lista de entregadores

    /// <summary>
    /// Sent when a deliverer is removed.
    /// </summary>
    public static string EntregadorExcluir => "Entregador-Excluir";
}
