/*
 * Catalog kinds start at 1, so a zero value names none.
 */
namespace DeliveryIntegration.Domain.Enumerators
{
    public enum CatalogType
    {
        Default = 1,
        Indoor = 2
    }
}
