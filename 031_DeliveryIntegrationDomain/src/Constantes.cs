/*
 * Two shared text constants, exposed as static expression-bodied string properties.
 */
namespace DeliveryIntegration.Domain
{
    public static class Constantes
    {
        public static string ND => "N/D";

        public static string NomeClienteMascaradoDidi => "privacy protection";
    }
}
