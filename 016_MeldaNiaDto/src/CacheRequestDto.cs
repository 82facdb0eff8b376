/*
 * Pairs a merchant identifier with a URL for a cache request.
 */
namespace MeldaNia.Dto
{
    public class CacheRequestDto
    {
        public string MerchantId { get; set; }
        public string Url { get; set; }
    }
}
