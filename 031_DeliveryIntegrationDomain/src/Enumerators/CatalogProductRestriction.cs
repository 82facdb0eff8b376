/*
 * Restriction tags are numbered implicitly from VEGETARIAN (0) to NATURAL (7).
 */
namespace DeliveryIntegration.Domain.Enumerators
{
    public enum CatalogProductRestriction
    {
        VEGETARIAN,
        VEGAN,
        ORGANIC,
        GLUTEN_FREE,
        SUGAR_FREE,
        LAC_FREE,
        ALCOHOLIC_DRINK,
        NATURAL
    }
}
