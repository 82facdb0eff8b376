/*
 * Processing queue options; Pedido is a const, so it can be used in switch cases.
 */
namespace Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;

public class OpcoesFilaProcessamento
{
    public const string Pedido = "Pedido";
}
