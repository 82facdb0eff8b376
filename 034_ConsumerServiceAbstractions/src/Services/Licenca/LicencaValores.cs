/*
 * Exposes one fixed licence-related value as a read-only static string property.
 */
namespace Consumer.ServiceAbstractions.Services.Licenca;

public static class LicencaValores
{
    public static string TokemMD => "token+";
}
