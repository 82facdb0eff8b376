/*
 * Compact item view with type, prices, sort order and two image addresses, returned by the summary
 * request.
 */
namespace MeldaNia.Provider.Models.Catalog;

public class MerchantItemSummary
{
    public string Id { get; set; }

    public int ItemTypeId { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

    public decimal SalePrice { get; set; }

    public decimal MinPrice { get; set; }

    public int SortIndex { get; set; }

    /// <summary>
    /// HasPhoto is a separate flag; nothing here ties it to the two image URLs.
    /// </summary>
    public bool HasPhoto { get; set; }

    public string SmallImageUrl { get; set; }

    public string LargeImageUrl { get; set; }
}
