/*
 * Holds the digit flag strings "1" and "0" as static fields.
 */
namespace Consumer.CommonObjects
{
    public static class OpcoesSNNumero
    {
        public static string Sim = "1";
        public static string Nao = "0";
    }
}
