namespace Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;

/// <summary>
/// Names of the online order queues used by notifiers.
/// </summary>
public static class OpcoesFilaPedidoOnline
{
    public static string Envio => "Pedido-Online-Envio"; // Entrega para envio de pedidos online para os notificadores

    public static string Finalizacao => "Pedido-Online-Finalizacao"; // Entrega para finalizar pedido (confirmação de entrega) online
}
