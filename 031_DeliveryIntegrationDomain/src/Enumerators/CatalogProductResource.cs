/*
 * Implicitly numbered: ITEM is 0 and OPTION is 1.
 */
namespace DeliveryIntegration.Domain.Enumerators
{
    public enum CatalogProductResource
    {
        ITEM,
        OPTION
    }
}
