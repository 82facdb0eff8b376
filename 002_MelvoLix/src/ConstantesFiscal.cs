/*
 * Holds fixed fourteen-digit CNPJ strings; the first one feeds the test parameters.
 */
namespace MelvoLix
{
    public static class ConstantesFiscal
    {
        public const string CNPJTecnoSpeed = "08187168000160";

        public const string CNPJClienteEmuladorSATSP = "11111111111111";
    }
}
