/*
 * Indentation strings for nested print lines and the fractional-quantity prefix "1/".
 */
namespace Consumer.Impressao.Services
{
    public static class ImpressaoConstantes
    {
        public const string tab1 = "  ";
        public const string tab2 = "      ";
        public const string QTD_FRACAO = "1/";
    }
}
