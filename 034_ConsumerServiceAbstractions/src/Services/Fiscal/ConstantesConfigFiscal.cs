/*
 * Holds the fixed station group name used for fiscal configuration.
 */
using Consumer.ServiceAbstractions.Services.All;

namespace Consumer.ServiceAbstractions.Services.Fiscal;

public static class ConstantesConfigFiscal
{
    public static string GrupoNFEstacao => "NF";
}
