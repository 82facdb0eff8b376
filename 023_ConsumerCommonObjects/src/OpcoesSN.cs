/*
 * Holds the one-letter "S" and "N" flag strings as static fields.
 */
namespace Consumer.CommonObjects
{
    public static class OpcoesSN
    {
        public static string Sim = "S";
        public static string Nao = "N";
    }
}
