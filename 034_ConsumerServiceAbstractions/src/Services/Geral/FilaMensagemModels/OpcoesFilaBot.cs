/*
 * Bot queue option names, where each property returns a literal equal to its name.
 */
namespace Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;

public class OpcoesFilaBot
{
    public static string Confirmacao => "Confirmacao";

    public static string AlteracaoStatus => "AlteracaoStatus";

    public static string CampanhaCrm => "CampanhaCrm";
}
