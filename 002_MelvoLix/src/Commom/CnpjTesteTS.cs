/*
 * Exposes two fixed fourteen-digit CNPJ strings as static read-only properties.
 */
namespace MelvoLix.Commom
{
    public static class CnpjTesteTS
    {
        public static string CFeControlID => "08238299000129";

        public static string MFeTanca => "08723218000186";
    }
}
