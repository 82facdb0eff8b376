/*
 * One-letter codes for the Entrada, Saida and Devolucao movement types.
 */
namespace CALVONO.Common
{
    public class TiposMovimentacao
    {
        public static string Entrada = "E";
        public static string Saida = "S";
        public static string Devolucao = "D";
    }
}
