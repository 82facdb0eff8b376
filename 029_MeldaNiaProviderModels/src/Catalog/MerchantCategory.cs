/*
 * Plain category record for a merchant, with sort order and timestamps.
 */
using System;

namespace MeldaNia.Provider.Models.Catalog;

public class MerchantCategory
{
    public string Id { get; set; }

    public int ExternalId { get; set; }

    public string MerchantId { get; set; }

    public string Name { get; set; }

    public int SortIndex { get; set; }

    /// <summary>
    /// Defaults to the local clock at construction; any value assigned later replaces it.
    /// </summary>
    public DateTime CreatedAt { get; set; } = DateTime.Now;

    public DateTime? UpdatedAt { get; set; }

    public DateTime? DeletedAt { get; set; }
}
