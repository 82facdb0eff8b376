/*
 * Notification type codes stored as bytes, from 1 for Info to 4 for Erro.
 */
namespace Consumer.ServiceAbstractions.Services.Geral.NotificacaoModels;

public static class TiposNotificacao
{
    public static byte Info => 1;

    public static byte Sucesso => 2;

    public static byte Alerta => 3;

    public static byte Erro => 4;
}
