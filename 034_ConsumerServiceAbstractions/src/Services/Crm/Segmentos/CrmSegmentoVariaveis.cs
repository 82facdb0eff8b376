/*
 * Exposes segment filter parameter names as fixed strings. Unlike CampanhaVariaveis they have no
 * '@' prefix, and each one equals its property name.
 */
namespace Consumer.ServiceAbstractions.Services.Crm.Segmentos;

public static class CrmSegmentoVariaveis
{
    public static string DiasUltimoPedido => "DiasUltimoPedido";
    public static string ValorTicketMedio => "ValorTicketMedio";
    public static string QuantidadePedidos => "QuantidadePedidos";
    public static string MediaDiasEntrePedidos => "MediaDiasEntrePedidos";
    public static string CadastroUltimosDias => "CadastroUltimosDias";
}
