/*
 * Flat result for one merchant item: identifiers, three prices, sale flags and timestamps, plus
 * nested category, groups, type and size objects.
 */
using System;
using System.Collections.Generic;
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Catalog;

public class GetMerchantItemResponse : Response
{
    public Guid Id { get; set; }

    public Guid MerchantId { get; set; }

    /// <summary>
    /// Integer identifiers kept beside the Guid keys; ProductExternalId is also the value that
    /// GetMerchantItemsByProductExternalIdRequest filters on.
    /// </summary>
    public int ProductDetailsExternalId { get; set; }

    public int ProductExternalId { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

    /// <summary>
    /// CategoryId holds the key and Category holds the nested object; they are separate properties,
    /// and nothing here keeps them in step.
    /// </summary>
    public Guid CategoryId { get; set; }

    public int ItemTypeId { get; set; }

    /// <summary>
    /// Nullable, unlike CategoryId, so an item need not reference a size.
    /// </summary>
    public Guid? SizeId { get; set; }

    public decimal CostPrice { get; set; }

    public decimal SalePrice { get; set; }

    public decimal MinPrice { get; set; }

    public string MeasureUnit { get; set; }

    public bool InternalOnly { get; set; }

    public int SortIndex { get; set; }

    public bool HasPhoto { get; set; }

    public bool SellOnline { get; set; }

    public bool SellLocal { get; set; }

    public DateTime CreatedAt { get; set; }

    public DateTime? UpdatedAt { get; set; }

    public DateTime? DeletedAt { get; set; }

    public MerchantCategory Category { get; set; }

    public IList<MerchantItemGroup> ItemGroups { get; set; }

    public MerchantItemType ItemType { get; set; }

    public MerchantSize Size { get; set; }
}
