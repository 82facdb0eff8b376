/*
 * CRM queue option names held in static fields, each equal to its field name.
 */
namespace Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;

public static class OpcoesFilaCrm
{
    public static string NovaMensagem = "NovaMensagem";

    public static string NovoPedido = "NovoPedido";

    public static string BloquearMensagem = "BloquearMensagem";
}
