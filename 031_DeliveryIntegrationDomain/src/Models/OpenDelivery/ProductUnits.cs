/*
 * Product unit codes as string properties, each returning its own property name; for example,
 * ProductUnits.KG yields "KG".
 */
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.OpenDelivery
{
    public static class ProductUnits
    {
        public static string UN { get { return "UN"; } }
        public static string KG { get { return "KG"; } }
        public static string L { get { return "L"; } }
        public static string OZ { get { return "OZ"; } }
        public static string LB { get { return "LB"; } }
        public static string GAL { get { return "GAL"; } }
    }
}
