/*
 * Exposes the campaign message placeholder tokens as fixed strings, each an '@' followed by a
 * name. DadosMensagem has a property for each token name, though the cashback one differs in
 * letter case.
 */
namespace Consumer.ServiceAbstractions.Services.Crm.Campanhas;

public static class CampanhaVariaveis
{
    public static string CodigoPedido => "@CodigoPedido";
    public static string NomeCliente => "@NomeCliente";
    public static string PrimeiroNome => "@PrimeiroNome";
    public static string ProdutoPreferido => "@ProdutoPreferido";
    public static string UltimaCompra => "@UltimaCompra";
    public static string LinkCardapio => "@LinkCardapio";
    public static string SaldoCashbackConsumer => "@SaldoCashbackConsumer";
}
