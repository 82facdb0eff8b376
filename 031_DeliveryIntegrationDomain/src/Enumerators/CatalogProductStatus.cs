/*
 * Values start at 1, so the zero default names no status.
 */
namespace DeliveryIntegration.Domain.Enumerators
{
    public enum CatalogProductStatus
    {
        Available = 1,
        Unavailable = 2
    }
}
