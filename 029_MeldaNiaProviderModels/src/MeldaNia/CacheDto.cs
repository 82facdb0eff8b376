/*
 * Pairs a URL with a merchant id and has no behavior of its own.
 */
namespace MeldaNia.Provider.Models.MeldaNia;

public class CacheDto
{
    public string Url { get; set; }

    public string MerchantId { get; set; }
}
