/*
 * Notification queue option names for orders, backups, minimum stock, the agent service and the
 * delivery hub, each matching its property name.
 */
namespace Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;

public static class OpcoesFilaNotificacao
{
    public static string Pedido => "Pedido";

    public static string Backup => "Backup";

    public static string EstoqueMinimo => "EstoqueMinimo";

    public static string ServicoAgent => "ServicoAgent";

    public static string DeliveryHub => "DeliveryHub";
}
