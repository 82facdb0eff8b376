/*
 * Category layouts start at 1, so the zero default names neither.
 */
namespace DeliveryIntegration.Domain.Enumerators
{
    public enum CatalogCategoryTemplate
    {
        Default = 1,
        Pizza = 2
    }
}
