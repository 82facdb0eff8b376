/*
 * Notification tags; nameof keeps each value equal to its property name, even after a rename.
 */
namespace Consumer.ServiceAbstractions.Services.Geral.NotificacaoModels;

public static class TagsNotificacao
{
    public static string EmissaoFiscalPendente => nameof(EmissaoFiscalPendente);
    public static string OfertaUpSell => nameof(OfertaUpSell);
}
