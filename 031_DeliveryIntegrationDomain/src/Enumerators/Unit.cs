/*
 * Sale units run from 0 to 3, so the zero default is UN.
 */
namespace DeliveryIntegration.Domain.Enumerators
{
    public enum Unit
    {
        UN = 0,
        KG = 1,
        GRAMS = 2,
        LT = 3
    }
}
