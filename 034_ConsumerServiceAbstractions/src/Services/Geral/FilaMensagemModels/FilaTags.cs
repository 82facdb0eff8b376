/*
 * Fixed queue tag names, where each property returns a literal equal to its own name, such as Crm
 * returning Crm.
 */
namespace Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;

public static class FilaTags
{
    public static string Agent => "Agent";

    public static string Notificacao => "Notificacao";

    public static string NotificacaoBot => "NotificacaoBot";

    public static string Processamento => "Processamento";

    public static string Impressao => "Impressao";

    public static string Crm => "Crm";
}
