/*
 * NOT_APPLICABLE is 0, and each SERVES_n member has the value n.
 */
namespace DeliveryIntegration.Domain.Enumerators
{
    public enum CatalogProductServe
    {
        NOT_APPLICABLE,
        SERVES_1,
        SERVES_2,
        SERVES_3,
        SERVES_4
    }
}
