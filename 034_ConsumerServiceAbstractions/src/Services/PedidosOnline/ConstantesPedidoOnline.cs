/*
 * Online order provider names, plus 1000 as the first code for custom delivery providers.
 */
namespace Consumer.ServiceAbstractions.Services.PedidosOnline;

public static class ConstantesPedidoOnline
{
    public static string ProviderNameMeldaNia => "MeldaNia";
    public static string ProviderNameIFood => "iFood";
    public static string ProviderNameDidi => "99Food";
    public static int CodigoInicialProviderDeliveryCustom => 1000;
}
