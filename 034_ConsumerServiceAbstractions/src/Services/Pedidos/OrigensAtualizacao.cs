/*
 * Where an update came from: the system (0) or a notification message (1).
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos
{
    public enum OrigensAtualizacao
    {
        Sistema = 0,
        MensagemNotificacao = 1
    }
}
